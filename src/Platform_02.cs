/*
 * Spins this object the opposite way about local z, at 17 degrees per second.
 */
using UnityEngine;
[System.Serializable]
public class Platform_02 : MonoBehaviour {
	public virtual void FixedUpdate () {
		this.transform.Rotate(-Vector3.forward * Time.deltaTime * 17.0f);
	}
}
