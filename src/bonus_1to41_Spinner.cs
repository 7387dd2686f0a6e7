/*
 * Turns this object each frame so its forward axis faces the main camera, cached in Start.
 */
using UnityEngine;

[System.Serializable]
public class bonus_1to41_Spinner : MonoBehaviour {
	
	private Transform myC;
	private Transform myT;
	
	void Start () {
		myT = transform;
		myC = Camera.main.transform;
	}
	
	void Update () {
		myT.LookAt (myC);
	}
}
