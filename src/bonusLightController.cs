/*
 * Turns the object off at quality setting 0 or below; otherwise keeps it on and makes its light
 * render per vertex.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class bonusLightController : MonoBehaviour
{

	public bonusLightController (){
	}

	public virtual void  Start (){
		if (GameManager.opt_quality < 1){
			gameObject.active = false;
		}else{
			gameObject.active = true;
			light.renderMode = LightRenderMode.ForceVertex;
		}
	}
	public virtual void  Main (){
	}
}
