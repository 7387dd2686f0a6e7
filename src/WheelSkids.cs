using UnityEngine;

[System.Serializable]
public class WheelSkids : MonoBehaviour {
	public bool emit;
	public float emitTime;

	void Update () {
		// While emitting, the skid trail keeps emitTime seconds of trail; otherwise none.
		GetComponent<TrailRenderer>().time = emit ? emitTime : 0;
	}
}
