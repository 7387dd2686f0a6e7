// Stand-in for the game engine's immediate-mode GUI, headless: every call records what a frame
// draws (kind, text, style, rect) for the host to print, with every enabled GUITexture; the host's
// queued clicks and typing reach the matching buttons and text fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
		public GUIStyle() { name = ""; }
		public GUIStyle(string name) { this.name = name; }
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
		public GUIStyle GetStyle(string name)
		{
			// An unknown name makes a new style here, which is kept and handed back on later
			// lookups; Unity's GetStyle instead reports an error and gives its error style.
			if (!styles.TryGetValue(name, out var s)) styles[name] = s = new GUIStyle(name);
			return s;
		}
		public GUIStyle window { get { return GetStyle("window"); } }
		public GUIStyle box { get { return GetStyle("box"); } }
		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle button { get { return GetStyle("button"); } }
	}

	public class GUILayoutOption { internal string what; internal float value; }

	/// <summary>One thing a frame drew.</summary>
	public class GUIItem
	{
		public string kind, text, style;
		public Rect rect;
		public bool enabled;
		public float alpha;
		public override string ToString()
		{
			return kind + (string.IsNullOrEmpty(style) ? "" : " [" + style + "]") + (string.IsNullOrEmpty(text) ? "" : " " + text.Replace("\n", " / ")) + (enabled ? "" : " (disabled)");
		}
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static readonly List<GUIItem> frame = new List<GUIItem>();
		static readonly List<(string text, int skip)> clicks = new List<(string, int)>();
		static readonly List<(string label, string text)> typing = new List<(string, string)>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static string lastLabel;
		static GUISkin _skin = defaultSkin;
		/// <summary>The skin styles are looked up in; null means the default skin.</summary>
		public static GUISkin skin { get { return _skin; } set { _skin = value ?? defaultSkin; } }
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true, changed;
		/// <summary>What the last frame drew, in order.</summary>
		public static List<GUIItem> Drawn = new List<GUIItem>();

		internal static void Reset() { clicks.Clear(); typing.Clear(); Drawn = new List<GUIItem>(); frame.Clear(); }
		/// <summary>Host side: a button whose text is (or starts with) this one returns true once: the next enabled one, or the nth in drawing order.</summary>
		public static void Click(string text, int nth = 1) { clicks.Add((text, nth - 1)); }
		/// <summary>Host side: the next text field drawn right after this label takes this text.</summary>
		public static void Type(string label, string text) { typing.Add((label, text)); }
		public static bool Pending { get { return clicks.Count > 0 || typing.Count > 0; } }
		public static void ClearPending() { clicks.Clear(); typing.Clear(); }

		/// <summary>Starts a frame's record with every enabled GUITexture of an active object.</summary>
		internal static void BeginFrame()
		{
			frame.Clear(); BeginBehaviour();
			foreach (var t in Object.FindObjectsOfType<GUITexture>()) if (t.enabled) DrawTexture(new Rect(), t.texture);
		}
		internal static void BeginBehaviour()
		{
			skin = defaultSkin; color = Color.white; depth = 0; enabled = true; changed = false;
			groups.Clear(); lastLabel = null;
		}
		internal static void EndFrame() { Drawn = frame.ToList(); }

		internal static void Record(string kind, Rect r, string text, GUIStyle style)
		{
			Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			frame.Add(new GUIItem { kind = kind, rect = new Rect(r.x + o.x, r.y + o.y, r.width, r.height), text = text, style = style?.name, enabled = enabled, alpha = color.a });
		}
		internal static bool Clicked(string text)
		{
			if (text == null) return false;
			int i = clicks.FindIndex(c => text == c.text || text.StartsWith(c.text, StringComparison.Ordinal));
			if (i < 0) return false;
			if (clicks[i].skip > 0) { clicks[i] = (clicks[i].text, clicks[i].skip - 1); return false; }
			if (!enabled) return false;
			clicks.RemoveAt(i);
			return true;
		}
		internal static string Typed(string text, int maxLength)
		{
			int i = typing.FindIndex(t => t.label == lastLabel);
			if (i < 0 || !enabled) return text;
			string s = typing[i].text;
			typing.RemoveAt(i);
			changed = true;
			return maxLength >= 0 && s.Length > maxLength ? s.Substring(0, maxLength) : s;
		}

		public static void Label(Rect r, string text) { Label(r, text, skin.label); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, style); lastLabel = text; }
		public static void Box(Rect r, string text) { Box(r, text, skin.box); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, style); }
		public static bool Button(Rect r, string text) { return Button(r, text, skin.button); }
		public static bool Button(Rect r, string text, GUIStyle style) { Record("Button", r, text, style); return Clicked(text); }
		public static void DrawTexture(Rect r, Texture t) { Record("Texture", r, t ? t.name : "(none)", null); }
		public static void BeginGroup(Rect r)
		{
			Vector2 o = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			groups.Push(new Vector2(o.x + r.x, o.y + r.y));
		}
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
	}

	/// <summary>Automatic layout: items are recorded in the area they are drawn in; no sizes are worked out.</summary>
	public static class GUILayout
	{
		static Rect area;
		public static GUILayoutOption Width(float w) { return new GUILayoutOption { what = "width", value = w }; }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption { what = "height", value = h }; }
		/// <summary>
		/// Every layout item lands on the area's top-left corner, with zero size unless Width or
		/// Height is passed. Unity places each item after the previous one and sizes it to its
		/// content.
		/// </summary>
		static Rect R(GUILayoutOption[] o)
		{
			float w = o?.FirstOrDefault(x => x.what == "width")?.value ?? 0, h = o?.FirstOrDefault(x => x.what == "height")?.value ?? 0;
			return new Rect(area.x, area.y, w, h);
		}
		public static void BeginArea(Rect r) { area = r; }
		public static void BeginArea(Rect r, GUIStyle style) { BeginArea(r, "", style); }
		public static void BeginArea(Rect r, string text, GUIStyle style) { area = r; GUI.Record("Window", r, text, style); }
		/// <summary>
		/// Areas do not nest here: ending any area drops back to an empty rect at the origin,
		/// whereas Unity restores the enclosing area.
		/// </summary>
		public static void EndArea() { area = new Rect(); }
		/// <summary>
		/// The vertical and horizontal groups, Space and FlexibleSpace do nothing here and ignore
		/// their options, unlike Unity, which uses them to place what is drawn inside.
		/// </summary>
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Label(R(o), text, GUI.skin.label); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(R(o), text, style); }
		public static void Label(Texture t, params GUILayoutOption[] o) { GUI.DrawTexture(R(o), t); }
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Button(R(o), text, GUI.skin.button); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(R(o), text, style); }
		public static string TextField(string text, params GUILayoutOption[] o) { return TextField(text, -1, o); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] o)
		{
			string s = GUI.Typed(text, maxLength);
			GUI.Record("TextField", R(o), s, GUI.skin.GetStyle("textfield"));
			return s;
		}
	}
}
