using System;
using Boo.Lang;
using UnityEngine;



/// <summary>
/// Sets the light's shadows from the quality option. Soft shadows are used only for a light tagged
/// "MainLight" at quality 2 when it is not night; every other case turns shadows off.
/// </summary>
[Serializable]
public class lightShadowController : MonoBehaviour
{

	public lightShadowController (){
	}

	public virtual void  Start (){
		
		switch (GameManager.opt_quality){
			case 1:{
					if (gameObject.CompareTag("MainLight")){
						light.shadows = LightShadows.None;
					}else{
						light.shadows = LightShadows.None;
					}
					break;
				}

			// Soft shadows are possible only in this case; at night even the main light has none.
			case 2:{
					if (gameObject.CompareTag("MainLight")){
						if (GameManager.opt_nighttime != 0)
					{
						light.shadows = LightShadows.None;
					}else{
						light.shadows = LightShadows.Soft;
					}
					}else{
						light.shadows = LightShadows.None;
					}
					
					break;
				}

			default:{
					if (gameObject.CompareTag("MainLight")){
						light.shadows = LightShadows.None;
					}else{
						light.shadows = LightShadows.None;
					}
					break;
				}
			
		}
	}
	public virtual void  Main (){
	}
}
