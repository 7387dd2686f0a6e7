/*
 * Sets a fixed world position at start. Each trigger entry plays the root animation and sends
 * rigidbody roots along negative z.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class Level4_Punch : MonoBehaviour {
	private bool punching;
	public virtual void Start () {
		this.transform.position = new Vector3(-26.43706f,-6.104779f,52.62513f);
	}
	public virtual void OnTriggerEnter ( Collider other  ) {
		this.transform.root.animation.Play();
		// Only objects whose root has a rigidbody are pushed.
		if (!other.transform.root.rigidbody) return;
		Vector3 velocity = other.transform.root.rigidbody.velocity;
		// Only z becomes -50; the x and y velocity are kept.
		velocity.z = -50;
		other.transform.root.rigidbody.velocity = velocity;
	}
	public virtual void move_puncher ( object m  ) {
		// m is subtracted dynamically through the Boo runtime, and the result is unboxed to a
		// float.
		object z = RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.localPosition.z, m);
		Vector3 position = this.transform.localPosition;
		position.z = RuntimeServices.UnboxSingle(z);
		this.transform.localPosition = position;
	}
}
