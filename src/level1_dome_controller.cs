/*
 * A component with an empty constructor and an empty Main and no other code.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class level1_dome_controller : MonoBehaviour
{

	public level1_dome_controller (){
	}

	public virtual void  Main (){
	}
}
