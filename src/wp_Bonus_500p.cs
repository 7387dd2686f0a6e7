/*
 * Marks this object in the editor Scene view with the Bonus500p.png gizmo icon.
 */
using UnityEngine;

[System.Serializable]
public class wp_Bonus_500p : MonoBehaviour
{

	public wp_Bonus_500p()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Bonus500p.png");
	}

	public virtual void Main()
	{
	}
}
