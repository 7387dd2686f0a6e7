/*
 * Keeps the object active only when the system supports render textures.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class fakeShadowController : MonoBehaviour
{

	public fakeShadowController (){
	}

	public virtual void  Start (){
		if (SystemInfo.supportsRenderTextures)
		{
			gameObject.active = true;
		}else{
			gameObject.active = false;
		}
	}
	public virtual void  Main (){
	}
}
