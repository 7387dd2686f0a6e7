/*
 * Shuttles the object in all three local axes between two points forever, pausing one second at
 * each end.
 */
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
			// Only x decides when a leg ends. y and z share the same t, so they stop wherever they
			// are when x passes 0.2505111.
			while ( transform.localPosition.x < 0.2505111f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, 0.2507f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, -0.3872718f, Time.deltaTime * smoothTime);
				position.z = Mathf.Lerp(position.z, -0.03567886f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				// smoothTime grows by the step time each frame, so t rises and the platform speeds
				// up. The reset after each pause makes the next leg start slowly again.
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(1.0f);
			smoothTime = 0.01f;
			while ( transform.localPosition.x > -36.34526f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, -36.35f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, -0.09040442f, Time.deltaTime * smoothTime);
				position.z = Mathf.Lerp(position.z, -10.0137f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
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
