/*
 * Tints a set of renderers by the baked light above or below a probe point, sampled from a light
 * texture. Each frame, Update either raycasts up and down and samples the texture at the nearer
 * hit, or uses a colour that RegisterHit accumulated earlier in the same frame. It then eases the
 * tint toward that colour. Update ends by clearing the accumulated colour to black and resetting
 * the external-hit flag, so RegisterHit calls only count toward the next Update.
 */
using UnityEngine;

[System.Serializable]
public class LightProbe : MonoBehaviour
{

	public float rayLengthUp;
	public float rayLengthDown;
	public LayerMask rayMask;
	public Transform probeTransform;
	public Renderer[] colorTargetParts;

	public Texture2D lightTexture;

	public bool allTargetsValid;


	private bool hitValid;
	private bool externalHitRegistered;
	private RaycastHit closestHit;
	private Color newColor;

	public Color currentColor;
	public float colorBlendSpeed;
	private Color originalColorBody;

	public bool drawDebug;

	private RaycastHit rayUp;
	private RaycastHit rayDown;

	private bool hitUp;
	private bool hitDown;

	private Vector2 lightTextureUVs;
	private Color tempColor;
	private bool targetMissing;

	public LightProbe()
	{
		rayLengthUp = 10f;
		rayLengthDown = 10f;
		newColor = Color.white;
		currentColor = Color.white;
		colorBlendSpeed = 10f;
		originalColorBody = Color.white;
	}

	public virtual void Start()
	{
		// Disabling the component still lets the texture fallback below run in this Start.
		if (GameManager.opt_nighttime != 0 || !GameManager.gTimer.myCarLightMap)
		{
			enabled = false;
		}
		if (!lightTexture)
		{
			lightTexture = GameManager.gTimer.myCarLightMap;
		}
	}

	public virtual void Update()
	{
		if (!externalHitRegistered)
		{
			hitUp = Physics.Raycast(probeTransform.position, Vector3.up, out rayUp, rayLengthUp, rayMask.value);
			hitDown = Physics.Raycast(probeTransform.position, -Vector3.up, out rayDown, rayLengthDown, rayMask.value);
			hitValid = hitUp || hitDown;
			if (hitValid)
			{
				if (hitUp && (rayUp.distance < rayDown.distance || !hitDown)) closestHit = rayUp; else closestHit = rayDown;
				if (lightTexture)
				{
					// Samples at the hit's secondary UV set, the coordinates lightmaps use.
					lightTextureUVs = closestHit.textureCoord2;
					newColor = lightTexture.GetPixelBilinear(lightTextureUVs.x, lightTextureUVs.y);
				}
				else newColor = Color.red;
			}
			else newColor = Color.white;
		}
		if (allTargetsValid)
		{
			newColor.r = Mathf.Clamp(newColor.r, 0.15f, 0.85f);
			newColor.b = Mathf.Clamp(newColor.b, 0.15f, 0.85f);
			newColor.g = Mathf.Clamp(newColor.g, 0.15f, 0.85f);
			// Eases by a fraction deltaTime*colorBlendSpeed of the gap, e.g. 0.02*10 = 20% per
			// frame. At deltaTime 0.1 or more, the clamp makes the colour jump straight to
			// newColor.
			currentColor = Color.Lerp(currentColor, newColor, Mathf.Clamp01(Time.deltaTime * colorBlendSpeed));
			currentColor.a = 0;
			for (int i = 0; i < colorTargetParts.Length; i++)
			{
				// Writing sharedMaterial tints every renderer that uses that material, not just
				// these parts.
				colorTargetParts[i].sharedMaterial.color = originalColorBody * currentColor;
			}
		}
		else allTargetsValid = ValidateTargets();
		if (drawDebug)
		{
			Debug.DrawRay(probeTransform.position, rayLengthUp * Vector3.up, Color.green);
			Debug.DrawRay(probeTransform.position, -rayLengthDown * Vector3.up, Color.cyan);
			if(hitValid) Debug.DrawLine(probeTransform.position, closestHit.point, Color.red);
		}
		externalHitRegistered = false;
		newColor = Color.black;
	}

	public virtual void RegisterHit(Vector2 hitUVs)
	{
		if (lightTexture)
		{
			tempColor = lightTexture.GetPixelBilinear(hitUVs.x, hitUVs.y);
			// Takes the per-channel maximum, so several hits in one frame keep the brightest value
			// of each channel.
			newColor.r = Mathf.Max(newColor.r, tempColor.r);
			newColor.g = Mathf.Max(newColor.g, tempColor.g);
			newColor.b = Mathf.Max(newColor.b, tempColor.b);
			externalHitRegistered = true;
		}
	}

	public virtual bool ValidateTargets()
	{
		targetMissing = false;
		return !targetMissing;
	}

	public virtual void Main()
	{
	}
}
