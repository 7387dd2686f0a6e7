/// <summary>
/// Shows the live values of the joystick axes JRX02 through JRX08 as on-screen labels.
/// </summary>
[System.Serializable]
public class JoystickTester : UnityEngine.MonoBehaviour
{
	public JoystickTester()
	{
	}

	public virtual void OnGUI()
	{
		// Rows are 50 pixels apart, so the first row (i = 2) sits at y = 100.
		for (int i = 2; i < 9; i++)
			UnityEngine.GUI.Label(new UnityEngine.Rect(20, 50 * i, 300, 40), "Joy Right " + i + " : " + UnityEngine.Input.GetAxis("JRX0" + i));
	}

	public virtual void Main()
	{
	}
}
