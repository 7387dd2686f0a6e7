/*
 * Holds a serialized array of cubemaps set in the inspector; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class cubeMapList: MonoBehaviour {
	public Cubemap[] cubeMaps;
	public void Main() {}
}
