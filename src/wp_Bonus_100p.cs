/*
 * Marks this object in the editor Scene view with the Bonus100p.png gizmo icon.
 */
using UnityEngine;

[System.Serializable]
public class wp_Bonus_100p : MonoBehaviour
{

	public wp_Bonus_100p()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Bonus100p.png");
	}

	public virtual void Main()
	{
	}
}
