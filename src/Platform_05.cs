using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_05 : MonoBehaviour {
	private float smoothTime;
	public Platform_05 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			// Only x is tested to end the leg, so y and z simply stop wherever they have reached
			// when x passes 0.2505111.
			while ( transform.localPosition.x < 0.2505111f  ) {
				float lerpedX;
				Vector3 tempVelVar1 = transform.localPosition;
				float newX;
				// x, y and z share one factor per step, so all three close the same fraction of
				// their gaps together.
				tempVelVar1.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, 0.2507f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar1);
				float lerpedY;
				Vector3 tempVelVar3 = transform.localPosition;
				float newY;
				tempVelVar3.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, -0.3872718f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar3);
				float lerpedZ;
				Vector3 tempVelVar5 = transform.localPosition;
				float newZ;
				tempVelVar5.z = (newZ = lerpedZ = Mathf.Lerp(transform.localPosition.z, -0.03567886f, Time.deltaTime * smoothTime));
				Vector3 appliedZ = (transform.localPosition = tempVelVar5);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// Pauses only 1 s at each end, against 2 s for the single-axis platforms.
			yield return new WaitForSeconds(1.0f);
			smoothTime = 0.01f;
			// The x target -36.35 overshoots this threshold so the leg can end.
			while ( transform.localPosition.x > -36.34526f  ) {
				float lerpedX;
				Vector3 tempVelVar7 = transform.localPosition;
				float newX;
				tempVelVar7.x = (newX = lerpedX = Mathf.Lerp(transform.localPosition.x, -36.35f, Time.deltaTime * smoothTime));
				Vector3 appliedX = (transform.localPosition = tempVelVar7);
				float lerpedY;
				Vector3 tempVelVar9 = transform.localPosition;
				float newY;
				tempVelVar9.y = (newY = lerpedY = Mathf.Lerp(transform.localPosition.y, -0.09040442f, Time.deltaTime * smoothTime));
				Vector3 appliedY = (transform.localPosition = tempVelVar9);
				float lerpedZ;
				Vector3 tempVelVar11 = transform.localPosition;
				float newZ;
				tempVelVar11.z = (newZ = lerpedZ = Mathf.Lerp(transform.localPosition.z, -10.0137f, Time.deltaTime * smoothTime));
				Vector3 appliedZ = (transform.localPosition = tempVelVar11);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(1.0f);
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
