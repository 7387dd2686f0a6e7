// The host: plays the engine's part. It registers the scene builders, starts _Intro, reads
// commands from standard input or a script file and prints the screen as text.
// Settings (environment): WWW_BASE, PREFS (the PlayerPrefs file), SCREEN (WIDTHxHEIGHT), GFX_CARD, GFX_VENDOR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	static List<string> shown = new List<string>();

	public static int Main(string[] args)
	{
		// Invariant culture on every thread, so "0.5" in an axis command and the floats in
		// PlayerPrefs parse and print with a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Setting the path clears and reloads the saved preferences at once, so it has to happen
		// before any scene reads them.
		PlayerPrefs.path = Environment.GetEnvironmentVariable("PREFS") ?? "game.prefs";
		string size = Environment.GetEnvironmentVariable("SCREEN");
		// SCREEN=800x600 splits on x into 800 and 600, and the window is never set to full screen.
		if (size != null) { var wh = size.Split('x'); Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), false); }
		SystemInfo.graphicsDeviceName = Environment.GetEnvironmentVariable("GFX_CARD") ?? SystemInfo.graphicsDeviceName;
		SystemInfo.graphicsDeviceVendor = Environment.GetEnvironmentVariable("GFX_VENDOR") ?? SystemInfo.graphicsDeviceVendor;
		// The handlers are attached before _Intro loads, so messages logged while its scripts wake
		// are printed too.
		Debug.Logged += s => Console.WriteLine("log: " + s);
		Application.Requested += s => Console.WriteLine("asked: " + s);
		Engine.SceneLoaded += s => Console.WriteLine("== scene " + s + " ==");
		Scenes.Register();
		Engine.Load("_Intro");
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		// Reading stops when a script calls Application.Quit or the input runs out, and the quit
		// command breaks out too; all three still reach Engine.Quit below.
		while (!Application.quitRequested && (line = input.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Run(Words(line))) break;
			Show();
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>Splits a command into words; "double quotes" keep spaces inside one word.</summary>
	public static List<string> Words(string line)
	{
		// For example, click "New Game" #2 gives the words click, New Game and #2, and a pair of
		// empty quotes gives one empty word.
		return Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
	}

	static int Count(List<string> w, int i, int def) { return w.Count > i ? int.Parse(w[i]) : def; }

	/// <summary>Runs one command; false to stop.</summary>
	public static bool Run(List<string> w)
	{
		switch (w[0])
		{
			case "frames": Engine.Frames(Count(w, 1, 1)); break;
			case "click":
				int nth = 1;
				// click Play #2 targets the second button labelled Play. With only two words,
				// click #2 looks for a button whose text is #2.
				if (w.Count > 2 && Regex.IsMatch(w[^1], "^#[1-9][0-9]*$")) { nth = int.Parse(w[^1].Substring(1)); w.RemoveAt(w.Count - 1); }
				GUI.Click(string.Join(" ", w.Skip(1)), nth);
				Engine.Frame();
				if (GUI.Pending) Console.WriteLine("no such button");
				GUI.ClearPending();
				break;
			case "type":
				GUI.Type(w[1], w.Count > 2 ? w[2] : "");
				Engine.Frame();
				if (GUI.Pending) Console.WriteLine("no such field");
				GUI.ClearPending();
				break;
			case "press":
				// press jump 2 runs three frames: the key goes down in the first, is held in the
				// second and is reported released in the third.
				Input.Press(w[1], Count(w, 2, 1));
				Engine.Frames(Count(w, 2, 1) + 1);
				break;
			case "axis":
				Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), Count(w, 3, 1));
				Engine.Frames(Count(w, 3, 1));
				break;
			case "hold":
				// hold only queues the input and runs no frame, so the frames of the next command
				// see it held.
				if (w.Count > 3) Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), int.Parse(w[3]));
				else Input.Press(w[1], int.Parse(w[2]));
				break;
			case "mouse":
				var go = GameObject.Find(w[1]);
				if (go == null) Console.WriteLine("no such object");
				else { Engine.Mouse(go, "OnMouse" + char.ToUpper(w[2][0]) + w[2].Substring(1)); Engine.Frame(); }
				break;
			// A level requested by a script waits for the end of a frame, but this builds the
			// scene at once, between frames.
			case "load": Engine.Load(w[1]); break;
			case "quit": return false;
			default: Console.WriteLine("commands: frames N, click TEXT [#N], type LABEL TEXT, press NAME [FRAMES], axis NAME VALUE [FRAMES], hold NAME [VALUE] FRAMES, mouse OBJECT enter|exit|down, load SCENE, quit"); break;
		}
		return true;
	}

	/// <summary>Prints what the GUI draws when it differs from what was last printed.</summary>
	static void Show()
	{
		var now = GUI.Drawn.Where(i => i.alpha > 0).Select(i => i.ToString()).ToList();
		// shown starts empty, so an empty first screen prints nothing.
		if (now.SequenceEqual(shown)) return;
		shown = now;
		Console.WriteLine("screen:");
		foreach (var s in now) Console.WriteLine("  | " + s);
	}
}
