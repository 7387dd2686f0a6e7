/*
 * When an object with a rigidbody on its root enters the trigger, its root is given a velocity
 * equal to the vector toward paddle_target. The speed therefore equals the distance: from 10 units
 * away it moves at 10 units per second.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class Level4_Collider : MonoBehaviour
{
	public Transform paddle_target;

	public Level4_Collider (){
	}

	public virtual void OnTriggerEnter (Collider other) {

		if (other.transform.root.rigidbody){
			Vector3 newVel = paddle_target.position - other.transform.root.position;
			other.transform.root.rigidbody.velocity = Vector3.zero;
			other.transform.root.rigidbody.velocity = newVel;
		}
		
	}

	public virtual void  Main (){
	}
}
