/*
 * Shuttles the object along local z forever between about -10.091 and -0.065, pausing two seconds
 * at each end.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_08 : MonoBehaviour {
	private float smoothTime;
	public Platform_08 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -10.09084f  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, -10.091f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				// Mathf.Lerp clamps t at 1, so once the step time times smoothTime reaches 1, z
				// lands on the target.
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			smoothTime = 0.01f;
			while ( transform.localPosition.z < -0.0647428f  ) {
				Vector3 position = transform.localPosition;
				// -0.0645 is slightly above the bound -0.0647428, so easing toward it carries z
				// past the bound and ends this leg.
				position.z = Mathf.Lerp(position.z, -0.0645f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
