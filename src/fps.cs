/// <summary>
/// Averages the frame rate over intervals of updateInterval seconds and publishes the result as
/// text in GameManager.fps.
/// </summary>
[System.Serializable]
public class fps : UnityEngine.MonoBehaviour
{
	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;

	public fps()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		// While paused, no frames are counted.
		if (!GameManager.pausing)
		{
			timeleft -= UnityEngine.Time.deltaTime;
			// Adds each frame's rate, scaled by the time scale: at 60 fps and scale 1, each adds
			// 60.
			accum += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
			frames++;
			// For example, 30 frames of 1/60 s add 1800, and 1800 / 30 gives "FPS: 60". The result
			// is clamped to 200.
			if (!(timeleft > 0f))
			{
				GameManager.fps = "FPS: " + UnityEngine.Mathf.Clamp(accum / frames, 0f, 200f).ToString("f0");
				timeleft = updateInterval;
				accum = 0f;
				frames = 0;
			}
		}
	}

	public virtual void Main()
	{
	}
}
