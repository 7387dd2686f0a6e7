/*
 * Spins this object about its local z axis at 31 degrees per second.
 */
using UnityEngine;
[System.Serializable]
public class Platform_01 : MonoBehaviour {
	public virtual void FixedUpdate () {
		this.transform.Rotate(Vector3.forward * Time.deltaTime * 31.0f);
	}
}
