/*
 * Swings the object forever between two local x,y points with no pauses, and gives its rigidbody a
 * very large mass.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_09_2 : MonoBehaviour {
	private float smoothTime;
	public Platform_09_2 () {
		this.smoothTime = 0.01f;
	}
	public virtual void Awake () {
		// Awake needs a Rigidbody on this object. The very large mass means colliding bodies
		// barely push it.
		rigidbody.mass = 10000000.0f;
	}
	public virtual IEnumerator move_platform () {
		while ( true ) {
			// x alone ends each leg. y shares t and stops wherever it is when x passes -4.479.
			while ( transform.localPosition.x > -4.479f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, -4.48f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 22.17f, Time.deltaTime * smoothTime);
				transform.localPosition = position;
				smoothTime += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			smoothTime = 0.01f;
			while ( transform.localPosition.x < 0.339f  ) {
				Vector3 position = transform.localPosition;
				position.x = Mathf.Lerp(position.x, 0.34f, Time.deltaTime * smoothTime);
				position.y = Mathf.Lerp(position.y, 26.99f, Time.deltaTime * smoothTime);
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
