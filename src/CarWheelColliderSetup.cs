[System.Serializable]
public class CarWheelColliderSetup : UnityEngine.MonoBehaviour
{
	public UnityEngine.Collider w_FL;

	public UnityEngine.Collider w_FR;

	public UnityEngine.Collider w_BL;

	public UnityEngine.Collider w_BR;

	public CarWheelColliderSetup()
	{
	}

	/// <summary>
	/// Stops each of the four wheel colliders from hitting the body collider on this object. Every
	/// wheel field and this object must have a collider, or the call gets a null and fails.
	/// </summary>
	public virtual void Start()
	{
		// Each pair is ignored only while both colliders stay active, so re-enabling or swapping a
		// wheel collider needs this call again.
		UnityEngine.Physics.IgnoreCollision((UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)w_FL).collider, typeof(UnityEngine.Collider)), (UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)this).collider, typeof(UnityEngine.Collider)));
		UnityEngine.Physics.IgnoreCollision((UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)w_FR).collider, typeof(UnityEngine.Collider)), (UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)this).collider, typeof(UnityEngine.Collider)));
		UnityEngine.Physics.IgnoreCollision((UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)w_BL).collider, typeof(UnityEngine.Collider)), (UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)this).collider, typeof(UnityEngine.Collider)));
		UnityEngine.Physics.IgnoreCollision((UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)w_BR).collider, typeof(UnityEngine.Collider)), (UnityEngine.Collider)(object)Boo.Lang.Runtime.RuntimeServices.Coerce((object)((UnityEngine.Component)this).collider, typeof(UnityEngine.Collider)));
	}

	public virtual void Main()
	{
	}
}
