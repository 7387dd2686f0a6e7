/*
 * Shuttles the object along local z forever between about -22.1 and 0, pausing three seconds at
 * each end.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_10 : MonoBehaviour {
	private float smoothTime;
	public Platform_10 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -22.09f  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, -22.1f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(3.0f);
			smoothTime = 0.01f;
			// The target 0.01 lies past the bound 0, so the eased approach crosses zero and ends
			// the leg.
			while ( transform.localPosition.z < 0  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, 0.01f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(3.0f);
			// Reset after the pause, so the next leg starts slowly again, at t near 0.0002 for a
			// 0.02 step.
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
