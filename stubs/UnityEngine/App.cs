// Stand-in for the game engine's runtime services: Time, Input (set by the host), Screen,
// Application (levels through the host's scene builders), SystemInfo, PlayerPrefs (kept in a
// file the host names), Resources (assets the host registers), Debug and Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float _delta;
		internal static bool inFixed;
		public static float time, fixedTime, timeScale = 1;
		public static int frameCount;
		public static float deltaTime { get { return inFixed ? Engine.fixedStep : _delta; } internal set { _delta = value; } }
		internal static void Reset() { time = fixedTime = _delta = 0; timeScale = 1; frameCount = 0; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
		JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
		JoystickButton18, JoystickButton19
	}

	public enum EventType { MouseDown, MouseUp, KeyDown = 4, KeyUp, Repaint = 7, Layout, Used = 12 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public static Event current = new Event();
	}

	/// <summary>Keys, buttons and axes, all set by the host; a key and a button share one name space.</summary>
	public static class Input
	{
		class Held { public int frames; public bool down, up, pressed; }
		static readonly Dictionary<string, Held> keys = new Dictionary<string, Held>();
		static readonly Dictionary<string, (float value, int frames)> axes = new Dictionary<string, (float, int)>();
		internal static void Reset() { keys.Clear(); axes.Clear(); Event.current = new Event(); }

		/// <summary>The name a key code goes by, as in GetKey("name").</summary>
		public static string KeyName(KeyCode k)
		{
			int v = (int)k;
			if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((char)v).ToString();
			if (k >= KeyCode.JoystickButton0 && k <= KeyCode.JoystickButton19) return "joystick button " + (v - 330);
			if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2) return "mouse " + (v - 323);
			switch (k)
			{
				case KeyCode.KeypadEnter: return "enter";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.LeftShift: return "left shift";
				case KeyCode.RightShift: return "right shift";
				case KeyCode.LeftControl: return "left ctrl";
				case KeyCode.RightControl: return "right ctrl";
				default: return k.ToString().ToLowerInvariant();
			}
		}
		static string Norm(string name)
		{
			return Enum.TryParse(name, true, out KeyCode k) && !int.TryParse(name, out _) ? KeyName(k) : name.ToLowerInvariant();
		}

		/// <summary>Holds a key or button for a number of frames, starting with the next frame.</summary>
		public static void Press(string name, int frames = 1)
		{
			keys[Norm(name)] = new Held { frames = frames };
		}
		/// <summary>Sets an axis for a number of frames, starting with the next frame.</summary>
		public static void SetAxis(string name, float value, int frames = 1) { axes[name] = (value, frames + 1); }

		internal static void BeginFrame()
		{
			Event.current = new Event();
			foreach (var kv in keys.ToList())
			{
				Held h = kv.Value;
				h.down = h.up = false;
				if (h.frames > 0) { h.down = !h.pressed; h.pressed = true; h.frames--; }
				else if (h.pressed) { h.pressed = false; h.up = true; }
				else keys.Remove(kv.Key);
				if ((h.down || h.up) && Enum.TryParse(KeyCodeName(kv.Key), true, out KeyCode code))
					Event.current = new Event { type = h.down ? EventType.KeyDown : EventType.KeyUp, keyCode = code };
			}
			foreach (var kv in axes.ToList())
				if (kv.Value.frames <= 1) axes.Remove(kv.Key); else axes[kv.Key] = (kv.Value.value, kv.Value.frames - 1);
		}
		static string KeyCodeName(string name)
		{
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (KeyName(k) == name) return k.ToString();
			return name;
		}

		static Held Get(string name) { return keys.TryGetValue(name.ToLowerInvariant(), out var h) ? h : null; }
		/// <summary>
		/// An unknown key name gives false here, while Unity throws an ArgumentException for a key
		/// name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return Get(name)?.pressed == true; }
		public static bool GetKeyDown(string name) { return Get(name)?.down == true; }
		public static bool GetKeyUp(string name) { return Get(name)?.up == true; }
		public static bool GetKey(KeyCode k) { return GetKey(KeyName(k)); }
		public static bool GetKeyDown(KeyCode k) { return GetKeyDown(KeyName(k)); }
		public static bool GetKeyUp(KeyCode k) { return GetKeyUp(KeyName(k)); }
		/// <summary>
		/// Buttons read the same table as keys, so any key name works as a button name. Unity reads
		/// buttons from its input settings and throws for a name not set up there.
		/// </summary>
		public static bool GetButton(string name) { return GetKey(name); }
		public static bool GetButtonDown(string name) { return GetKeyDown(name); }
		public static bool GetButtonUp(string name) { return GetKeyUp(name); }
		/// <summary>
		/// An axis that was never set reads 0, and a set value applies at once with no easing, so
		/// GetAxisRaw and GetAxis always agree here. Unity throws for an axis that is not set up
		/// and eases keyboard axes in and out.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out var a) ? a.value : 0; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static void ResetInputAxes() { axes.Clear(); foreach (var h in keys.Values) h.down = h.up = false; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate = -1;
		public static string loadedLevelName = "";
		public static bool quitRequested;
		/// <summary>What the game asked the host to do: "url ...", "screenshot ...", "quit".</summary>
		public static readonly List<string> requests = new List<string>();
		public static event Action<string> Requested;
		internal static void Reset() { platform = RuntimePlatform.WindowsPlayer; targetFrameRate = -1; loadedLevelName = ""; quitRequested = false; requests.Clear(); }
		static void Ask(string what) { requests.Add(what); Requested?.Invoke(what); }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void Quit() { quitRequested = true; Ask("quit"); }
		/// <summary>
		/// These are only recorded in requests, while Unity opens the address in a browser and
		/// writes a screenshot file.
		/// </summary>
		public static void OpenURL(string url) { Ask("url " + url); }
		public static void CaptureScreenshot(string file) { Ask("screenshot " + file); }
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceName = "Stand-in Graphics Device";
		public static string graphicsDeviceVendor = "Stand-in Vendor";
		public static bool supportsImageEffects = true, supportsShadows = true, supportsRenderTextures = true;
	}

	/// <summary>Int, float and string preferences, written to the file named by <see cref="path"/> on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string _path;
		public static string path
		{
			get { return _path; }
			set
			{
				_path = value; prefs.Clear();
				if (value == null || !File.Exists(value)) return;
				foreach (var line in File.ReadAllLines(value))
				{
					var p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
					prefs[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
			}
		}
		static void Save()
		{
			if (_path == null) return;
			File.WriteAllLines(_path, prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		/// <summary>
		/// Each change rewrites the file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int v) { prefs[key] = v; Save(); }
		public static void SetFloat(string key, float v) { prefs[key] = v; Save(); }
		public static void SetString(string key, string v) { prefs[key] = v; Save(); }
		public static int GetInt(string key, int def = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : def; }
		public static float GetFloat(string key, float def = 0) { return prefs.TryGetValue(key, out var v) && v is float f ? f : def; }
		public static string GetString(string key, string def = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : def; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (prefs.Remove(key)) Save(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static void Reset() { assets.Clear(); }
		/// <summary>Host side: makes an asset loadable under a path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path) { return assets.TryGetValue(path, out var a) ? a : null; }
		public static Object Load(string path, Type type) { var a = Load(path); return a != null && type.IsInstanceOfType(a) ? a : null; }
	}

	public static class Debug
	{
		public static event Action<string> Logged;
		public static void Log(object message)
		{
			string s = Convert.ToString(message, CultureInfo.InvariantCulture);
			if (Logged != null) Logged(s); else Console.WriteLine(s);
		}
		/// <summary>
		/// These draw nothing here, while Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		internal static readonly List<string> icons = new List<string>();
		public static void DrawIcon(Vector3 center, string name) { icons.Add(name + " at " + center); }
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForFixedUpdate { }

	/// <summary>
	/// The type is ignored here, while Unity adds the required component when the script is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
