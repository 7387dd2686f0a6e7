[System.Serializable]
public class ColliderIgnore : UnityEngine.MonoBehaviour
{
	public ColliderIgnore()
	{
	}

	/// <summary>
	/// Lets the object named CamCollider pass through this object's collider.
	/// </summary>
	public virtual void Start()
	{
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find("CamCollider");
		// Does nothing if that object is not found or this object has no collider.
		if ((bool)(UnityEngine.Object)obj && Boo.Lang.Runtime.RuntimeServices.ToBool((object)((UnityEngine.Component)this).collider))
			UnityEngine.Physics.IgnoreCollision((UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)obj.collider, typeof(UnityEngine.Collider)), (UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)this).collider, typeof(UnityEngine.Collider)));
	}

	public virtual void Main()
	{
	}
}
