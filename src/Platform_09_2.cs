using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_09_2 : MonoBehaviour {
	private float smoothTime;
	public Platform_09_2 () {
		this.smoothTime = 0.01f;
	}
	public virtual void Awake () {
		// A very large mass means bodies it collides with barely change its motion.
		rigidbody.mass = 10000000.0f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			// The target -4.48 overshoots -4.479. Only x decides when the leg ends.
			while ( transform.localPosition.x > -4.479f  ) {
				float lerpedX;
				Vector3 tempVelVar1 = transform.localPosition;
				float newX;
				tempVelVar1.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, -4.48f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar1);
				float lerpedY;
				Vector3 tempVelVar3 = transform.localPosition;
				float newY;
				tempVelVar3.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 22.17f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar3);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// The direction reverses at once, with no pause.
			smoothTime = 0.01f;
			// The target 0.34 overshoots 0.339, while y eases toward 26.99.
			while ( transform.localPosition.x < 0.339f  ) {
				float lerpedX;
				Vector3 tempVelVar5 = transform.localPosition;
				float newX;
				tempVelVar5.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, 0.34f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar5);
				float lerpedY;
				Vector3 tempVelVar7 = transform.localPosition;
				float newY;
				tempVelVar7.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, 26.99f, Time.deltaTime * smoothTime));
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
