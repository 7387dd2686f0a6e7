/*
 * Destroys its own game object as soon as it awakes.
 */
using UnityEngine;

[System.Serializable]
public class carFollow: MonoBehaviour {
	void Awake () {
		Destroy(gameObject);
	}
	public void Main() {}
}
