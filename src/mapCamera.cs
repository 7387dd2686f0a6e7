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

	/// <summary>
	/// The object starts inactive, so the mirror camera renders nothing until other code turns it
	/// on.
	/// </summary>
	public virtual void Awake()
	{
		((UnityEngine.Component)this).gameObject.active = false;
		// The material is built only once, and its shader is built from source text. The mask
		// colour times the vertex colour gives colour and alpha, then the mirror image's colour is
		// used with that alpha.
		if (!(bool)(UnityEngine.Object)mat)
		{
			mat = new UnityEngine.Material(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Shader \"rev_mirror\" {", "   Properties {"), "\t\t_MainTex (\"Base (RGB)\", 2D) = \"white\" {}"), "\t\t_RadarMask (\"Alpha Mask (RGB) Trans (A)\", 2D) = \"white\" {}"), "   }"), "   SubShader {"), "\t\tLighting On "), "\t\tCull Off "), "\t\tZWrite On "), "       Pass {"), "\t\t\tSetTexture [_RadarMask] { Combine Texture * Primary, Texture * Primary }"), "\t\t\tSetTexture [_MainTex] { combine Texture, previous }"), "       }"), "   }"), " Fallback off }"));
		}
		((UnityEngine.Object)mat.shader).hideFlags = UnityEngine.HideFlags.HideAndDontSave;
		((UnityEngine.Object)mat).hideFlags = UnityEngine.HideFlags.HideAndDontSave;
		// dX scales the mirror down on narrow screens: at 960 pixels wide it is 0.8. At 1100
		// pixels and wider it stays 1, and between 1100 and 1200 the smaller branch in OnGUI is
		// not used.
		if (UnityEngine.Screen.width < 1100)
		{
			dX = (float)UnityEngine.Screen.width / 1200f;
		}
		// Gives the left and right edges of a 200-wide centred mirror. At 960 wide they are 400
		// and 560.
		screenW100dx = checked((int)((float)(UnityEngine.Screen.width / 2) + (float)100 * dX));
		screenW100mdx = checked((int)((float)(UnityEngine.Screen.width / 2) - (float)100 * dX));
		screenW100 = checked(UnityEngine.Screen.width / 2 + 100);
		screenW100m = checked(UnityEngine.Screen.width / 2 - 100);
		// In any game mode above zero the centre mirror moves to the top edge.
		if (GameManager.gameModeNum > 0)
		{
			yPos = 5;
		}
	}

	/// <summary>
	/// opt_mirror chooses top-left (1), top-centre (2) or top-right (3). Any other value draws no
	/// mirror.
	/// </summary>
	public virtual void OnGUI()
	{
		if (GameManager.can_start)
		{
			if (GameManager.opt_mirror == 1)
			{
				if (!((double)dX >= 1.0))
				{
					float num = 1f;
					UnityEngine.Color color = UnityEngine.GUI.color;
					float num2 = (color.a = num);
					UnityEngine.Color color2 = (UnityEngine.GUI.color = color);
					// The negative width flips the render texture sideways so it reads like a
					// mirror. The x is the right edge, and the overlay rectangle covers the same
					// area.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(205f * dX, 5f, -200f * dX, 100f * dX), (UnityEngine.Texture)(object)mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5f * dX, 5f, 200f * dX, 100f * dX), (UnityEngine.Texture)(object)overlay);
				}
				else
				{
					float num3 = 1f;
					UnityEngine.Color color3 = UnityEngine.GUI.color;
					float num4 = (color3.a = num3);
					UnityEngine.Color color4 = (UnityEngine.GUI.color = color3);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(205f, 5f, -200f, 100f), (UnityEngine.Texture)(object)mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(5f, 5f, 200f, 100f), (UnityEngine.Texture)(object)overlay);
				}
			}
			else if (GameManager.opt_mirror == 2)
			{
				if (!((double)dX >= 1.0))
				{
					// The centre mirror draws three layers in order: the back texture at alpha
					// 0.5, the mirrored image at 0.6, then the overlay at 0.8. Each set of
					// GUI.color lasts into the layers after it.
					float num5 = 0.5f;
					UnityEngine.Color color5 = UnityEngine.GUI.color;
					float num6 = (color5.a = num5);
					UnityEngine.Color color6 = (UnityEngine.GUI.color = color5);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100mdx, (float)yPos, 200f * dX, 100f * dX), (UnityEngine.Texture)(object)back);
					float num7 = 0.6f;
					UnityEngine.Color color7 = UnityEngine.GUI.color;
					float num8 = (color7.a = num7);
					UnityEngine.Color color8 = (UnityEngine.GUI.color = color7);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100dx, (float)yPos, -200f * dX, 100f * dX), (UnityEngine.Texture)(object)mapRT);
					float num9 = 0.8f;
					UnityEngine.Color color9 = UnityEngine.GUI.color;
					float num10 = (color9.a = num9);
					UnityEngine.Color color10 = (UnityEngine.GUI.color = color9);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100mdx, (float)yPos, 200f * dX, 100f * dX), (UnityEngine.Texture)(object)overlay);
				}
				else
				{
					float num11 = 0.5f;
					UnityEngine.Color color11 = UnityEngine.GUI.color;
					float num12 = (color11.a = num11);
					UnityEngine.Color color12 = (UnityEngine.GUI.color = color11);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100m, (float)yPos, 200f, 100f), (UnityEngine.Texture)(object)back);
					float num13 = 0.6f;
					UnityEngine.Color color13 = UnityEngine.GUI.color;
					float num14 = (color13.a = num13);
					UnityEngine.Color color14 = (UnityEngine.GUI.color = color13);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100, (float)yPos, -200f, 100f), (UnityEngine.Texture)(object)mapRT);
					float num15 = 0.8f;
					UnityEngine.Color color15 = UnityEngine.GUI.color;
					float num16 = (color15.a = num15);
					UnityEngine.Color color16 = (UnityEngine.GUI.color = color15);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)screenW100m, (float)yPos, 200f, 100f), (UnityEngine.Texture)(object)overlay);
				}
			}
			else if (GameManager.opt_mirror == 3)
			{
				if (!((double)dX >= 1.0))
				{
					float num17 = 1f;
					UnityEngine.Color color17 = UnityEngine.GUI.color;
					float num18 = (color17.a = num17);
					UnityEngine.Color color18 = (UnityEngine.GUI.color = color17);
					// Anchored to the right edge, so the mirror spans from 5 to 205 pixels in from
					// the screen edge.
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)UnityEngine.Screen.width - 5f * dX, 5f, -200f * dX, 100f * dX), (UnityEngine.Texture)(object)mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)UnityEngine.Screen.width - 205f * dX, 5f, 200f * dX, 100f * dX), (UnityEngine.Texture)(object)overlay);
				}
				else
				{
					float num19 = 1f;
					UnityEngine.Color color19 = UnityEngine.GUI.color;
					float num20 = (color19.a = num19);
					UnityEngine.Color color20 = (UnityEngine.GUI.color = color19);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)checked(UnityEngine.Screen.width - 5), 5f, -200f, 100f), (UnityEngine.Texture)(object)mapRT);
					UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((float)checked(UnityEngine.Screen.width - 205), 5f, 200f, 100f), (UnityEngine.Texture)(object)overlay);
				}
			}
		}
		// The full-screen fade uses faderBack as its alpha, so 0 or below draws nothing. It is
		// drawn after the mirror so it covers the mirror too.
		if (!(GameManager.gTimer.faderBack <= 0f))
		{
			// The "black" box style must exist in mySkin.
			UnityEngine.GUI.skin = GameManager.instance.mySkin;
			float num21 = GameManager.gTimer.faderBack;
			UnityEngine.Color color21 = UnityEngine.GUI.color;
			float num22 = (color21.a = num21);
			UnityEngine.Color color22 = (UnityEngine.GUI.color = color21);
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height), string.Empty, "black");
		}
	}

	/// <summary>
	/// Draws the render texture through the mask over this camera's whole view, as one quad in
	/// ortho space from 0 to 1.
	/// </summary>
	public virtual void OnPostRender()
	{
		// Push and Pop keep LoadOrtho from changing the matrices other rendering uses.
		UnityEngine.GL.PushMatrix();
		UnityEngine.GL.LoadOrtho();
		mat.SetTexture("_MainTex", (UnityEngine.Texture)(object)mapRT);
		mat.SetTexture("_RadarMask", (UnityEngine.Texture)(object)alpha);
		// SetPass must come after both textures are set and before Begin, so the quad uses them.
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
