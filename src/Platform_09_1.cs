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
			// The target -2.752 overshoots this threshold. y eases toward 30 alongside it but does
			// not end the leg.
			while ( transform.localPosition.x > -2.75f  ) {
				float lerpedX;
				Vector3 tempVelVar1 = transform.localPosition;
				float newX;
				tempVelVar1.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, -2.752f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar1);
				float lerpedY;
				Vector3 tempVelVar3 = transform.localPosition;
				float newY;
				tempVelVar3.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 30.0f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar3);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// There is no wait here, so this platform turns straight round at each end.
			smoothTime = 0.01f;
			// The target -0.029 overshoots -0.03. y heads for 32.572 on this leg.
			while ( transform.localPosition.x < -0.03f  ) {
				float lerpedX;
				Vector3 tempVelVar5 = transform.localPosition;
				float newX;
				tempVelVar5.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, -0.029f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar5);
				float lerpedY;
				Vector3 tempVelVar7 = transform.localPosition;
				float newY;
				tempVelVar7.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 32.572f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar7);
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
