/*
 * Swings the object forever between two local x,y points, with no pause between legs; z is left
 * alone.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_09_1 : MonoBehaviour {
	private float smoothTime;
	public Platform_09_1 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			// x alone ends the leg. y eases toward 30 with the same t and keeps whatever value it
			// has reached when x passes -2.75.
			while ( transform.localPosition.x > -2.75f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, -2.752f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 30.0f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// With no wait, the next leg starts at once; only the easing restarts from 0.01.
			smoothTime = 0.01f;
			while ( transform.localPosition.x < -0.03f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, -0.029f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 32.572f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
