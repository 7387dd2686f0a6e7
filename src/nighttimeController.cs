/*
 * When the nighttime option is off, this Awake deactivates the object and all its children, so
 * nothing on them runs until some other code activates them again.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class nighttimeController : MonoBehaviour
{

	public nighttimeController (){
	}

	public virtual void  Awake (){
		if (GameManager.opt_nighttime != 0){
			transform.gameObject.SetActiveRecursively(true);
		}else{
			transform.gameObject.SetActiveRecursively(false);
		}
	}
	public virtual void  Main (){
	}
}
