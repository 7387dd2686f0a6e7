/*
 * Spins this object about its local z axis at 20 degrees per second.
 */
using UnityEngine;
[System.Serializable]
public class Platform_03 : MonoBehaviour {
	public virtual void FixedUpdate () {
		this.transform.Rotate(Vector3.forward * Time.deltaTime * 20.0f);
	}
}
