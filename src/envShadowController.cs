/*
 * Applies the same shadow rule as for cars, without the support check. It runs in OnEnable, so the
 * rule is applied again each time the object is enabled.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class envShadowController : MonoBehaviour
{

	public envShadowController (){
	}

	public virtual void  OnEnable (){
		if (GameManager.opt_nighttime != 0 || GameManager.opt_quality <  2){
			renderer.castShadows = false;
			renderer.receiveShadows = false;
		}else{
			renderer.castShadows = true;
			renderer.receiveShadows = true;
		}
	}
	public virtual void  Main (){
	}
}
