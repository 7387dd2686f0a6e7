/*
 * Swings the object forever between two local x,y points with no pauses, with its easing growing
 * at half rate.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_09_3 : MonoBehaviour {
	private float smoothTime;
	public Platform_09_3 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.x > -1.319f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, -1.32f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 9.278f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				// smoothTime grows by half the step time. After one second it is about 0.51 rather
				// than 1.01, so the leg accelerates more slowly.
				smoothTime += (Time.deltaTime / 2);
				yield return new WaitForFixedUpdate();
			}
			smoothTime = 0.01f;
			// The leg ends once x reaches 17.26; y keeps whatever value it has reached by then.
			while ( transform.localPosition.x < 17.26f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, 17.27f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 27.76f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += (Time.deltaTime / 2);
				yield return new WaitForFixedUpdate();
			}
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
