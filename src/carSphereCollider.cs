/*
 * Component with no behaviour; its Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class carSphereCollider: MonoBehaviour {
	public void Main() {}
}
