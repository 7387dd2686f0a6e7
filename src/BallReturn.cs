/*
 * Moves any collider whose root object is named "Pinball" to a fixed world position when it enters
 * this trigger.
 */
using UnityEngine;

[System.Serializable]
public class BallReturn : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if (other.transform.root.name == "Pinball")
			other.transform.position = new Vector3 (-26.3213f, -6.224166f, 43.32477f);
	}
}
