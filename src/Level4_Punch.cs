using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class Level4_Punch : MonoBehaviour {
	private bool punching;
	public virtual void Start () {
		this.transform.position = new Vector3(-26.43706f,-6.104779f,52.62513f);
	}
	public virtual void OnTriggerEnter ( Collider other  ) {
		// Plays the animation on the root object, so it runs even when the trigger sits on a child
		// collider.
		this.transform.root.animation.Play();
		// Only objects whose root has a rigidbody are pushed.
		if (!other.transform.root.rigidbody) return;
		int vel_var = -50;
		Vector3 tempVelVar1 = other.transform.root.rigidbody.velocity;
		float newZ;
		// Only z is overwritten, to -50 units per second, so the object keeps its x and y
		// velocity.
		tempVelVar1.z = (newZ = vel_var);
		Vector3 newVelocity;
		other.transform.root.rigidbody.velocity = (newVelocity = tempVelVar1);
	}
	/// <summary>
	/// m is late-bound: the subtraction is resolved at run time and the result is unboxed to float,
	/// so m must be a numeric value that can be subtracted from a float.
	/// </summary>
	public virtual void move_puncher ( object m  ) {
		object invvar_local = RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.localPosition.z, m);
		Vector3 tempVelVar0 = this.transform.localPosition;
		float newZ;
		tempVelVar0.z = (newZ = RuntimeServices.UnboxSingle(invvar_local));
		Vector3 newPosition;
		this.transform.localPosition = (newPosition = tempVelVar0);
	}
}
