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
			// The target -1.32 overshoots -1.319.
			while ( transform.localPosition.x > -1.319f  ) {
				float lerpedX;
				Vector3 tempVelVar1 = transform.localPosition;
				float newX;
				tempVelVar1.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, -1.32f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar1);
				float lerpedY;
				Vector3 tempVelVar3 = transform.localPosition;
				float newY;
				tempVelVar3.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 9.278f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar3);
				// Adding half the step makes the easing build up half as fast as on the other
				// platforms.
				smoothTime += (Time.deltaTime / 2);
				yield return new WaitForFixedUpdate();
			}
			smoothTime = 0.01f;
			// The target 17.27 overshoots 17.26, while y eases toward 27.76.
			while ( transform.localPosition.x < 17.26f  ) {
				float lerpedX;
				Vector3 tempVelVar5 = transform.localPosition;
				float newX;
				tempVelVar5.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, 17.27f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar5);
				float lerpedY;
				Vector3 tempVelVar7 = transform.localPosition;
				float newY;
				tempVelVar7.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 27.76f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar7);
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
