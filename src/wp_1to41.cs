/*
 * Marks this object in the editor Scene view with the add.png gizmo icon.
 */
using UnityEngine;

[System.Serializable]
public class wp_1to41 : MonoBehaviour
{

	public wp_1to41()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "add.png");
	}

	public virtual void Main()
	{
	}
}
