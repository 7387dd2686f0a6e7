/*
 * Shuttles the object along local z forever between about -9.993 and -0.005, pausing two seconds
 * at each end.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_06 : MonoBehaviour {
	private float smoothTime;
	public Platform_06 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -9.992113f  ) {
				Vector3 position = transform.localPosition;
				// Targeting -9.993, just beyond the bound -9.992113, lets the slowing Lerp
				// approach actually cross the bound and end the leg.
				position.z = Mathf.Lerp(position.z, -9.993f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				// Growing smoothTime raises t each step, starting from 0.0002 at a 0.02 step, so
				// the leg speeds up.
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			smoothTime = 0.01f;
			while ( transform.localPosition.z < -0.004976273f  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, -0.0048f, Time.deltaTime * smoothTime);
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
