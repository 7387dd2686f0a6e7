using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_10 : MonoBehaviour {
	private float smoothTime;
	public Platform_10 () {
		this.smoothTime = 0.01f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			while ( transform.localPosition.z > -22.09f  ) {
				float lerpedZ;
				Vector3 tempVelVar1 = transform.localPosition;
				float newZ;
				tempVelVar1.z = (newZ = lerpedZ = Mathf.Lerp(transform.localPosition.z, -22.1f, Time.deltaTime * smoothTime));
				Vector3 appliedZ = (transform.localPosition = tempVelVar1);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// Holds 3 s at each end, longer than the other sliders.
			yield return new WaitForSeconds(3.0f);
			smoothTime = 0.01f;
			// The target 0.01 overshoots 0 so the loop exits.
			while ( transform.localPosition.z < 0  ) {
				float lerpedZ;
				Vector3 tempVelVar3 = transform.localPosition;
				float newZ;
				tempVelVar3.z = (newZ = lerpedZ = Mathf.Lerp(transform.localPosition.z, 0.01f, Time.deltaTime * smoothTime));
				Vector3 appliedZ = (transform.localPosition = tempVelVar3);
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(3.0f);
			smoothTime = 0.01f;
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
