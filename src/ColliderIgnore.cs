/// <summary>
/// At start, stops physics collisions between the object named CamCollider and this object's own
/// collider.
/// </summary>
[System.Serializable]
public class ColliderIgnore : UnityEngine.MonoBehaviour
{
	public ColliderIgnore()
	{
	}

	public virtual void Start()
	{
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find("CamCollider");
		// Does nothing if either is missing.
		if (obj && collider)
			UnityEngine.Physics.IgnoreCollision(obj.collider, collider);
	}

	public virtual void Main()
	{
	}
}
