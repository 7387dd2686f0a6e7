/*
 * Shows the "_bonus_Low" object below quality 1 and the "_bonus_High" object otherwise, leaving
 * objects with other names as they are. It then sets the "_Cube" texture on its material from the
 * timer's cube map, even when the object was just turned off.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class bonus_lowtech : MonoBehaviour
{

	public bonus_lowtech (){
	}

	public virtual void  Start (){
		if (GameManager.opt_quality < 1){
			if (transform.name == "_bonus_Low"){
				gameObject.active = true;
			}else if (transform.name == "_bonus_High"){
				gameObject.active = false;
			}
		}else{
			if (transform.name == "_bonus_Low"){
				gameObject.active = false;
			}else if (transform.name == "_bonus_High"){
				gameObject.active = true;
			}
		}
		renderer.material.SetTexture("_Cube", GameManager.gTimer.myCubeMap);
	}
	public virtual void  Main (){
	}
}
