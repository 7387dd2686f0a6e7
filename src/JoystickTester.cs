[System.Serializable]
public class JoystickTester : UnityEngine.MonoBehaviour
{
	public JoystickTester()
	{
	}

	/// <summary>
	/// Shows axes JRX02 to JRX08, one label per axis, placed 50 pixels apart from y = 100 down to y
	/// = 400.
	/// </summary>
	public virtual void OnGUI()
	{
		// Each axis name must exist in the Input Manager, or GetAxis throws.
		for (int i = 2; i < 9; i = checked(i + 1))
			UnityEngine.GUI.Label(new UnityEngine.Rect((float)20, (float)checked(50 * i), (float)300, (float)40), Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Joy Right ", (object)i), " : "), (object)UnityEngine.Input.GetAxis(Boo.Lang.Runtime.RuntimeServices.op_Addition("JRX0", (object)i))));
	}

	public virtual void Main()
	{
	}
}
