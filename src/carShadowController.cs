/*
 * Turns the renderer's shadows off at night or below quality 2. Otherwise it turns them on only if
 * the system supports shadows and leaves them unchanged if not.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class carShadowController : MonoBehaviour
{

	public carShadowController (){
	}

	public virtual void  Start (){
		if (GameManager.opt_nighttime != 0 || GameManager.opt_quality <  2){
			renderer.receiveShadows = false;
			renderer.castShadows = false;
		}else{
			if (SystemInfo.supportsShadows){
				renderer.castShadows = true;
				renderer.receiveShadows = true;
			}
		}
	}
	public virtual void  Main (){
	}
}
