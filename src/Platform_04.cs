/*
 * Shuttles the object along local z without end. It eases to about -10.01, waits two seconds,
 * eases back to about 0, waits two seconds, and repeats.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_04 : MonoBehaviour {
	private float smoothTime;
	public Platform_04 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -10.01181f  ) {
				Vector3 position = transform.localPosition;
				// The target sits just past the loop bound, so the slowing approach crosses the
				// bound and the loop ends. At a 0.02 step, t starts near 0.0002.
				position.z = Mathf.Lerp(position.z, -10.012f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.0f);
			smoothTime = 0.01f;
			while ( transform.localPosition.z < 0  ) {
				Vector3 position = transform.localPosition;
				position.z = Mathf.Lerp(position.z, 0.01f, Time.deltaTime * smoothTime);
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
