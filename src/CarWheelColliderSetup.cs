/// <summary>
/// Keeps a car's body from colliding with its four wheels: at start it tells the physics engine to
/// ignore contacts between this object's collider and each wheel collider.
/// </summary>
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

	public virtual void Start()
	{
		// Each of the four wheel fields must be assigned, because each is dereferenced without a
		// check.
		UnityEngine.Physics.IgnoreCollision(w_FL.collider, collider);
		UnityEngine.Physics.IgnoreCollision(w_FR.collider, collider);
		UnityEngine.Physics.IgnoreCollision(w_BL.collider, collider);
		UnityEngine.Physics.IgnoreCollision(w_BR.collider, collider);
	}

	public virtual void Main()
	{
	}
}
