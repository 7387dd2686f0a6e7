/// <summary>
/// Shows a camera's map or mirror RenderTexture in the GUI in one of three layouts chosen by
/// GameManager.opt_mirror, and fades the screen to black using GameManager.gTimer.faderBack. Awake
/// builds a material from inline shader source and works out a scale and centred positions for
/// small screens. After the camera renders, OnPostRender draws mapRT through that material on a
/// full-viewport quad, masked by the alpha texture.
/// </summary>
[System.Serializable]
public class mapCamera : UnityEngine.MonoBehaviour
{
	private UnityEngine.Material mat;

	public UnityEngine.RenderTexture mapRT;

	public UnityEngine.Texture2D alpha;

	public UnityEngine.Texture2D overlay;

	public UnityEngine.Texture2D back;

	private float dX;

	private int screenW100;

	private int screenW100m;

	private int screenW100dx;

	private int screenW100mdx;

	private int yPos;

	public mapCamera()
	{
		dX = 1f;
		yPos = 90;
	}

	public virtual void Awake()
	{
		// Deactivating the object stops every callback below until something activates it again.
		gameObject.active = false;
		if (!mat)
		{
			// The mask texture is multiplied by the vertex colour. The main texture then supplies
			// the colour and keeps the mask's alpha.
			mat = new UnityEngine.Material("Shader \"rev_mirror\" {" + "   Properties {" + "\t\t_MainTex (\"Base (RGB)\", 2D) = \"white\" {}" + "\t\t_RadarMask (\"Alpha Mask (RGB) Trans (A)\", 2D) = \"white\" {}" + "   }" + "   SubShader {" + "\t\tLighting On " + "\t\tCull Off " + "\t\tZWrite On " + "       Pass {" + "\t\t\tSetTexture [_RadarMask] { Combine Texture * Primary, Texture * Primary }" + "\t\t\tSetTexture [_MainTex] { combine Texture, previous }" + "       }" + "   }" + " Fallback off }");
		}
		// These flags keep the material and shader out of the hierarchy and out of saved scenes.
		mat.shader.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
		mat.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
		// Screens narrower than 1100 px scale the map down; at 960 px wide, dX = 0.8. Wider
		// screens keep dX at 1.
		if (UnityEngine.Screen.width < 1100)
		{
			dX = UnityEngine.Screen.width / 1200f;
		}
		// At 960 px wide with dX = 0.8: 480 + 80 = 560 and 480 − 80 = 400. The centred box then
		// spans 400 to 560.
		screenW100dx = (int)(UnityEngine.Screen.width / 2 + 100 * dX);
		screenW100mdx = (int)(UnityEngine.Screen.width / 2 - 100 * dX);
		screenW100 = UnityEngine.Screen.width / 2 + 100;
		screenW100m = UnityEngine.Screen.width / 2 - 100;
		// When gameModeNum is above zero, the centred map is placed at the top of the screen
		// instead of 90 px down.
		if (GameManager.gameModeNum > 0)
		{
			yPos = 5;
		}
	}

	public virtual void OnGUI()
	{
		// Nothing is drawn until the game can start.
		if (GameManager.can_start)
		{
			// Mode 1 draws the map at the top left, mode 2 at the top centre over a translucent
			// background, and mode 3 at the top right.
			if (GameManager.opt_mirror == 1)
			{
				if (dX < 1f)
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					color.a = 1f;
					UnityEngine.GUI.color = color;
					// A negative width draws mapRT flipped left to right. Starting at 205 and
					// going back 200 covers x = 5 to 205, the same box as the overlay.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(205f * dX, 5f, -200f * dX, 100f * dX), mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5f * dX, 5f, 200f * dX, 100f * dX), overlay);
				}
				else
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					color.a = 1f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(205f, 5f, -200f, 100f), mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5f, 5f, 200f, 100f), overlay);
				}
			}
			else if (GameManager.opt_mirror == 2)
			{
				if (dX < 1f)
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					// Layers are drawn background first, then the flipped map, then the overlay,
					// at alphas 0.5, 0.6 and 0.8.
					color.a = 0.5f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100mdx, yPos, 200f * dX, 100f * dX), back);
					color = UnityEngine.GUI.color;
					color.a = 0.6f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100dx, yPos, -200f * dX, 100f * dX), mapRT);
					color = UnityEngine.GUI.color;
					color.a = 0.8f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100mdx, yPos, 200f * dX, 100f * dX), overlay);
				}
				else
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					color.a = 0.5f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100m, yPos, 200f, 100f), back);
					color = UnityEngine.GUI.color;
					color.a = 0.6f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100, yPos, -200f, 100f), mapRT);
					color = UnityEngine.GUI.color;
					color.a = 0.8f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenW100m, yPos, 200f, 100f), overlay);
				}
			}
			else if (GameManager.opt_mirror == 3)
			{
				if (dX < 1f)
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					color.a = 1f;
					UnityEngine.GUI.color = color;
					// The flipped map runs from 5 px inside the right edge back 200 px. This
					// matches the overlay drawn from 205 px inside.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 5f * dX, 5f, -200f * dX, 100f * dX), mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 205f * dX, 5f, 200f * dX, 100f * dX), overlay);
				}
				else
				{
					UnityEngine.Color color = UnityEngine.GUI.color;
					color.a = 1f;
					UnityEngine.GUI.color = color;
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 5, 5f, -200f, 100f), mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 205, 5f, 200f, 100f), overlay);
				}
			}
		}
		// The fader comes after the map so its black box, at alpha faderBack, covers the whole
		// screen including the map.
		if (!(GameManager.gTimer.faderBack <= 0f))
		{
			UnityEngine.GUI.skin = GameManager.instance.mySkin;
			UnityEngine.Color color = UnityEngine.GUI.color;
			color.a = GameManager.gTimer.faderBack;
			UnityEngine.GUI.color = color;
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty, "black");
		}
	}

	/// <summary>
	/// LoadOrtho maps 0 to 1 onto the viewport, so the quad fills this camera's view. Push and Pop
	/// restore the previous matrices.
	/// </summary>
	public virtual void OnPostRender()
	{
		UnityEngine.GL.PushMatrix();
		UnityEngine.GL.LoadOrtho();
		mat.SetTexture("_MainTex", mapRT);
		mat.SetTexture("_RadarMask", alpha);
		mat.SetPass(0);
		UnityEngine.GL.Begin(UnityEngine.GL.QUADS);
		UnityEngine.GL.TexCoord2(0f, 0f);
		UnityEngine.GL.Vertex3(0f, 0f, 0.1f);
		UnityEngine.GL.TexCoord2(1f, 0f);
		UnityEngine.GL.Vertex3(1f, 0f, 0.1f);
		UnityEngine.GL.TexCoord2(1f, 1f);
		UnityEngine.GL.Vertex3(1f, 1f, 0.1f);
		UnityEngine.GL.TexCoord2(0f, 1f);
		UnityEngine.GL.Vertex3(0f, 1f, 0.1f);
		UnityEngine.GL.End();
		UnityEngine.GL.PopMatrix();
	}

	public virtual void Main()
	{
	}
}
