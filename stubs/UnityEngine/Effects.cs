// Stand-in for the engine's camera image effects that the scripts switch and tune. They draw nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }
public class GlowEffect : MonoBehaviour { }
public class DepthOfFieldEffect : MonoBehaviour
{
	public float focalDistance = 5, focalRange = 10;
}
