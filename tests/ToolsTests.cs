/*
 * Tests the intro movie and the ways to skip it, the small on-screen tools, the title quit button,
 * a shell helper and the waypoint gizmo icons. Each test starts the game with Game.Start, then
 * advances frames or seconds and checks engine state or drawn text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static PlayIntroMovie Intro()
	{
		Game.Start(wait: false, scene: "_Intro");
		// Single throws when the scene holds no PlayIntroMovie or more than one, so this helper
		// also checks that exactly one exists.
		return Object.FindObjectsOfType<PlayIntroMovie>().Single();
	}

	[Fact]
	public void IntroMoviePlaysWithSoundThenLoadsTheLevel()
	{
		var intro = Intro();
		Engine.Frame();
		Assert.True(((MovieTexture)intro.guiTexture.texture).isPlaying);
		Assert.True(intro.audio.isPlaying);
		Game.Seconds(1.5f);
		Assert.True(intro.audio.isPlaying);
		// After this second wait, 3.25 seconds have passed in total and the intro level must still
		// be loaded.
		Game.Seconds(1.75f);
		Assert.Equal("_Intro", Application.loadedLevelName);
		// The wait for _Setup is capped at 30, while the wait for _Demo uses the default cap of
		// Until.
		Game.Until(() => Application.loadedLevelName == "_Setup", 30);
		Game.Until(() => Application.loadedLevelName == "_Demo");
	}

	[Fact]
	public void IntroMovieIsSkippedByClickOrKeys()
	{
		foreach (var key in new[] { "mouse 0", "return", "enter", "escape" })
		{
			// Intro is called again for each key, so every key is tested on a freshly started
			// intro rather than on the level a previous key moved to.
			Intro();
			Engine.Frame();
			Game.Press(key);
			Assert.NotEqual("_Intro", Application.loadedLevelName);
		}
	}

	[Fact]
	public void SmallToolsShowWhatTheyMeasure()
	{
		Game.Start();
		Game.Seconds(1);
		Assert.Equal("FPS: 60", GameManager.fps);

		DepthOfFieldEffect dof = null;
		Engine.Build(() =>
		{
			new GameObject("clock").AddComponent<DateAndTime>();
			new GameObject("joy").AddComponent<JoystickTester>();
			var cam = new GameObject("dof");
			dof = cam.AddComponent<DepthOfFieldEffect>();
			cam.AddComponent<DOFGui>();
		});
		Input.SetAxis("JRX05", 0.5f, 2);
		Input.Press("2", 150);
		Engine.Frames(2);
		var now = System.DateTime.Now;
		// The date is expected as zero-padded day and month, then the full year; for example, 5
		// March gives "05/03/" followed by the year.
		Assert.True(Game.Shows(now.Day.ToString().PadLeft(2, '0') + "/" + now.Month.ToString().PadLeft(2, '0') + "/" + now.Year));
		Assert.True(Game.Shows("Joy Right 5 : 0.5"));
		Assert.True(Game.Shows("Joy Right 8 : 0"));
		// Counting the two frames above, 142 frames have run while "2" is held for 150, and by
		// then the focal distance must read exactly 15.
		Engine.Frames(140);
		Assert.Equal(15f, dof.focalDistance);
		Assert.True(Game.Shows("Focal distance (1/2 to change): 15.0"));
		Input.Press("3", 30);
		Engine.Frames(30);
		// The precision argument 1 compares the values to one decimal place.
		Assert.Equal(7.5f, dof.focalRange, 1);

		Engine.Load("_Title");
		var quit = GameObject.Find("QuitButton").guiTexture;
		Program.Run(Program.Words("mouse QuitButton enter"));
		Assert.Equal("quit_over", quit.texture.name);
		Program.Run(Program.Words("mouse QuitButton exit"));
		Assert.Equal("quit_normal", quit.texture.name);
		Program.Run(Program.Words("mouse QuitButton down"));
		Assert.True(Application.quitRequested);

		// The expected text includes the trailing newline that echo prints.
		Assert.Equal("hi\n", HSQuery.shell("echo", "hi"));
	}

	[Fact]
	public void WaypointsDrawTheirGizmoIcons()
	{
		Game.Start();
		Engine.Load("Level1");
		var icons = Engine.DrawGizmos();
		// Entries are matched only by their starting file name, so any text after the name is
		// ignored.
		Assert.Equal(12, icons.Count(i => i.StartsWith("add.png")));
		Assert.Equal(3, icons.Count(i => i.StartsWith("Bonus100p.png")));
		Assert.Contains(icons, i => i.StartsWith("Bonus500p.png"));
		Assert.Contains(icons, i => i.StartsWith("Bonus5000p.png"));
	}
}
