/*
 * Marks this object in the editor Scene view with the Bonus5000p.png gizmo icon.
 */
using UnityEngine;

[System.Serializable]
public class wp_Bonus_5000p : MonoBehaviour
{

	public wp_Bonus_5000p()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "Bonus5000p.png");
	}

	public virtual void Main()
	{
	}
}
