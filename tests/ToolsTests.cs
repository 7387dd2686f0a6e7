using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	static PlayIntroMovie Intro()
	{
		PlayIntroMovie intro = null;
		Engine.Build(() =>
		{
			var go = new GameObject("Intro");
			go.AddComponent<AudioSource>().clip = new AudioClip("intro", 0.5f);
			go.AddComponent<GUITexture>().texture = new MovieTexture { duration = 2 };
			intro = go.AddComponent<PlayIntroMovie>();
			intro.levelToLoad = "_Title"; intro.levelLoadDelay = 1;
		});
		return intro;
	}

	[Fact]
	public void IntroMoviePlaysWithSoundThenLoadsTheLevel()
	{
		Game.Start();
		var intro = Intro();
		Engine.Frame();
		Assert.True(((MovieTexture)intro.guiTexture.texture).isPlaying);
		Assert.True(intro.audio.isPlaying);
		Game.Seconds(0.75f);
		Assert.True(intro.audio.isPlaying);
		Game.Seconds(1.75f);
		Assert.Equal("_Demo", Application.loadedLevelName);
		Game.Until(() => Application.loadedLevelName == "_Title", 90);
	}

	[Fact]
	public void IntroMovieIsSkippedByClickOrKeys()
	{
		foreach (var key in new[] { "mouse 0", "return", "enter", "escape" })
		{
			Game.Start();
			Intro();
			Engine.Frame();
			Game.Press(key);
			Assert.Equal("_Title", Application.loadedLevelName);
		}
	}

	[Fact]
	public void SmallToolsShowWhatTheyMeasure()
	{
		Game.Start();
		Game.Seconds(1);
		Assert.Equal("FPS: 60", GameManager.fps);

		DepthOfFieldEffect dof = null;
		QuitButtonTwo quit = null;
		ButtonStates states = null;
		Engine.Build(() =>
		{
			new GameObject("clock").AddComponent<DateAndTime>();
			new GameObject("joy").AddComponent<JoystickTester>();
			var cam = new GameObject("dof");
			dof = cam.AddComponent<DepthOfFieldEffect>();
			cam.AddComponent<DOFGui>();
			var button = new GameObject("quit");
			button.AddComponent<GUITexture>();
			states = button.AddComponent<ButtonStates>();
			states.normal = new Texture2D(1, 1) { name = "normal" }; states.over = new Texture2D(1, 1) { name = "over" };
			quit = button.AddComponent<QuitButtonTwo>();
		});
		Input.SetAxis("JRX05", 0.5f, 2);
		Input.Press("2", 150);
		Engine.Frames(2);
		var now = System.DateTime.Now;
		Assert.True(Game.Shows(now.Day.ToString().PadLeft(2, '0') + "/" + now.Month.ToString().PadLeft(2, '0') + "/" + now.Year));
		Assert.True(Game.Shows("Joy Right 5 : 0.5"));
		Assert.True(Game.Shows("Joy Right 8 : 0"));
		Engine.Frames(140);
		Assert.Equal(15f, dof.focalDistance);
		Assert.True(Game.Shows("Focal distance (1/2 to change): 15.0"));
		Input.Press("3", 30);
		Engine.Frames(30);
		Assert.Equal(7.5f, dof.focalRange, 1);

		Engine.Mouse(states.gameObject, "OnMouseEnter");
		Assert.Equal("over", states.guiTexture.texture.name);
		Engine.Mouse(states.gameObject, "OnMouseExit");
		Assert.Equal("normal", states.guiTexture.texture.name);
		Engine.Mouse(quit.gameObject, "OnMouseDown");
		Assert.True(Application.quitRequested);

		Assert.Equal("hi\n", HSQuery.shell("echo", "hi"));
	}

	[Fact]
	public void WaypointsDrawTheirGizmoIcons()
	{
		Game.Start();
		Engine.Load("Level1");
		var icons = Engine.DrawGizmos();
		Assert.Equal(12, icons.Count(i => i.StartsWith("add.png")));
		Assert.Equal(3, icons.Count(i => i.StartsWith("Bonus100p.png")));
		Assert.Contains(icons, i => i.StartsWith("Bonus500p.png"));
		Assert.Contains(icons, i => i.StartsWith("Bonus5000p.png"));
	}
}
