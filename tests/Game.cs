// Test helpers: a fresh game started the way the example host starts it, frames until a
// condition holds, the screen as text, and the web stand-in on a free loopback port.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static WebServer web;

	/// <summary>Starts a scene (_Setup) on a new PlayerPrefs file and runs frames until the next one is up.</summary>
	public static void Start(Action before = null, bool wait = true, string scene = "_Setup")
	{
		web?.Stop(); web = null;
		WWW.Base = "http://127.0.0.1:9";
		Engine.Reset();
		foreach (var t in new[] { typeof(GameManager), typeof(GamepadController), typeof(gameTimer) }) ResetStatics(t);
		Application.platform = RuntimePlatform.WindowsPlayer;
		SystemInfo.graphicsDeviceName = "Stand-in Graphics Device"; SystemInfo.graphicsDeviceVendor = "Stand-in Vendor";
		PlayerPrefs.path = Path.GetTempFileName();
		UnityEngine.Random.seed = 1;
		before?.Invoke();
		Scenes.Register();
		Engine.Load(scene);
		if (wait) Until(() => Application.loadedLevelName != scene);
	}

	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> initial = new System.Collections.Generic.Dictionary<FieldInfo, object>();

	/// <summary>Puts a class's static fields back to the values they had before the first game ran.</summary>
	static void ResetStatics(Type t)
	{
		foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
		{
			if (!initial.ContainsKey(f)) initial[f] = f.GetValue(null);
			f.SetValue(null, initial[f]);
		}
	}

	/// <summary>Starts the web stand-in and points the game at it.</summary>
	public static WebServer Web(string version = null, string price = null)
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		web = new WebServer(port, version, price);
		web.Start();
		WWW.Base = "http://127.0.0.1:" + port;
		return web;
	}

	public static void Until(Func<bool> done, int max = 1200)
	{
		for (int i = 0; i < max && !done(); i++) Engine.Frame();
		Assert.True(done(), "condition not met within " + max + " frames\n" + string.Join("\n", Engine.Exceptions) + "\n" + Screen);
	}

	public static void Seconds(float s) { Engine.Frames((int)Math.Round(s * 60)); }

	public static string Screen { get { return string.Join("\n", GUI.Drawn.Where(i => i.alpha > 0).Select(i => i.ToString())); } }
	public static bool Shows(string text) { return GUI.Drawn.Any(i => i.alpha > 0 && i.text != null && i.text.Contains(text)); }

	/// <summary>Clicks a button by its text in the next frame; the button must be there.</summary>
	public static void Click(string text)
	{
		GUI.Click(text);
		Engine.Frame();
		Assert.False(GUI.Pending, "no button " + text + "\n" + Screen);
	}

	public static void Type(string label, string text)
	{
		GUI.Type(label, text);
		Engine.Frame();
		Assert.False(GUI.Pending, "no field after " + label);
	}

	/// <summary>Holds a key or button for some frames and runs them, plus the frame it is let go.</summary>
	public static void Press(string name, int frames = 1)
	{
		Input.Press(name, frames);
		Engine.Frames(frames + 1);
	}

	public static bool Asked(string what) { return Application.requests.Any(r => r.StartsWith(what)); }

	/// <summary>Starts the game and loads Level1 in a mode, then runs until the countdown is over.</summary>
	public static gameTimer Round(int mode, Action before = null)
	{
		Start(() => { PlayerPrefs.SetInt("gameModeNum", mode); before?.Invoke(); });
		Engine.Load("Level1");
		Until(() => GameManager.can_start);
		return GameManager.gTimer;
	}

	public static GameObject Car { get { return GameObject.Find("Car"); } }
}
