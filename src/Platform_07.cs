/*
 * Shuttles the object along local z forever between about -0.104 and 19.95, pausing two seconds at
 * each end.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_07 : MonoBehaviour {
	private float smoothTime;
	public Platform_07 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -0.1038933f  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, -0.1039f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			smoothTime = 0.01f;
			// The return leg runs until z reaches 19.94774. The target 19.95 lies beyond it, so
			// the approach can finish.
			while ( transform.localPosition.z < 19.94774f  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, 19.95f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			// Resetting smoothTime after the pause makes each leg start slowly again.
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
