/*
 * Tests GameManager's stored settings, its high-score tables, its name filter and its sound
 * switches. It calls the public methods on GameManager.instance directly and reads back the static
 * fields and PlayerPrefs. Settings go through SaveSettings and LoadSettings. Scores go through
 * CheckScores and then UpdateScores, which ranks, stores and posts each entry.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameManagerTests
{
	[Fact]
	public void SettingsAreKeptInPlayerPrefsWithTheirClamps()
	{
		Game.Start();
		var gm = GameManager.instance;
		GameManager.car_choice = 12; GameManager.env_choice = 3; GameManager.gameModeNum = 4; GameManager.opt_sensitivity = 1.5f;
		GameManager.opt_quality = 1; GameManager.opt_gamepad = true; GameManager.opt_obstacles = false; GameManager.showMessages = false;
		// Saving with quality 1 sets the target frame rate to 75. Quality 0 later gives 50.
		gm.SaveSettings();
		Assert.Equal(75, Application.targetFrameRate);
		GameManager.car_choice = 0; GameManager.env_choice = 0; GameManager.gameModeNum = 0; GameManager.opt_gamepad = false; GameManager.opt_obstacles = true;
		gm.LoadSettings();
		// Loading clamps car_choice 12 to 10 and sensitivity 1.5 to 1, while the other values come
		// back as saved.
		Assert.Equal(10, GameManager.car_choice);
		Assert.Equal(3, GameManager.env_choice);
		Assert.Equal(4, GameManager.gameModeNum);
		Assert.Equal(1f, GameManager.opt_sensitivity);
		Assert.True(GameManager.opt_gamepad);
		Assert.False(GameManager.opt_obstacles);
		Assert.False(GameManager.showMessages);

		string file = PlayerPrefs.path;
		PlayerPrefs.path = file;
		// The raw stored car_choice is still 12, so the clamp is applied on load, not on save.
		Assert.Equal(12, PlayerPrefs.GetInt("car_choice"));
		GameManager.opt_quality = 0;
		gm.SaveSettings();
		Assert.Equal(50, Application.targetFrameRate);
	}

	[Fact]
	public void HighScoresRankSaveLoadAndPost()
	{
		WebServer web = null;
		Game.Start(() => web = Game.Web());
		var gm = GameManager.instance;
		GameManager.DEMO = false;
		GameManager.gameModeNum = 0;
		GameManager.genScore = 500;
		// UpdateScores returns the 1-based rank. 500 takes first place, 900 then takes first, and
		// 700 lands second, giving the order 900, 700, 500. Each entry is posted with its mode
		// number at the start of the gamemode field.
		Assert.True(gm.CheckScores());
		Assert.Equal(1, gm.UpdateScores("ann"));
		GameManager.genScore = 900;
		Assert.Equal(1, gm.UpdateScores("bob"));
		GameManager.genScore = 700;
		Assert.Equal(2, gm.UpdateScores("cat"));
		Assert.Equal(new[] { "bob", "cat", "ann" }, gm.nameFreeplay.Take(3));
		Engine.Frames(2);
		Assert.Equal(3, web.Posts.Count(p => p.StartsWith("post_score_4.asp") && p.Contains("gamemode=0_")));
		Assert.Contains(web.Posts, p => p.Contains("gamescore=700"));

		// The array is emptied first, so the sorted values can only have come from storage.
		gm.bestFreeplay = new int[10];
		gm.LoadScores();
		Assert.Equal(new[] { 900, 700, 500 }, gm.bestFreeplay.Take(3));
		Assert.Equal("bob", gm.nameFreeplay[0]);
	}

	[Fact]
	public void TopTenRanksHigherScoresAndLowerTimes()
	{
		Game.Start();
		var gm = GameManager.instance;
		// Mode 5 keeps its table in bestTime, ranked by higher score. With the table full at
		// 100..1000, 50 does not qualify and UpdateScores returns 99. 150 enters at 10th place and
		// pushes out 100.
		GameManager.gameModeNum = 5;
		for (int i = 1; i <= 10; i++) { GameManager.genScore = i * 100; gm.UpdateScores("p" + i); }
		GameManager.genScore = 50;
		Assert.False(gm.CheckScores());
		Assert.Equal(99, gm.UpdateScores("low"));
		GameManager.genScore = 150;
		Assert.True(gm.CheckScores());
		Assert.Equal(10, gm.UpdateScores("last"));
		Assert.Equal(new[] { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 150 }, gm.bestTime);

		// Mode 1 ranks lower gameTimer first and stores it in bestAirspeed. Slots not yet filled
		// stay 0.
		GameManager.gameModeNum = 1;
		GameManager.gameTimer = 30;
		Assert.True(gm.CheckScores());
		Assert.Equal(1, gm.UpdateScores("first"));
		GameManager.gameTimer = 20;
		Assert.Equal(1, gm.UpdateScores("faster"));
		GameManager.gameTimer = 25;
		Assert.Equal(2, gm.UpdateScores("middle"));
		Assert.Equal(new[] { 20f, 25f, 30f }, gm.bestAirspeed.Take(3));
		Assert.Equal(0f, gm.bestAirspeed[3]);
	}

	[Fact]
	public void BadNamesAreRefused()
	{
		Game.Start();
		Assert.True(GameManager.instance.checkBadnames("Speedy"));
		// A refused word makes the name fail even inside a longer name, with different capitals or
		// with trailing spaces.
		Assert.False(GameManager.instance.checkBadnames("big Turd"));
		Assert.False(GameManager.instance.checkBadnames("the arse "));
	}

	[Fact]
	public void SoundFollowsTheSoundAndMusicOptions()
	{
		Game.Start();
		var gm = GameManager.instance;
		var music = GameObject.Find("TitleTrack").audio;
		// opt_sound 2 keeps menu sounds silent. 1 stops the music and stops music_start from
		// restarting it, but menu sounds play. 3 plays the music.
		GameManager.opt_sound = 2;
		gm.playMenuSound("Normal");
		Assert.False(gm.audio.isPlaying);
		GameManager.opt_music = 3;
		gm.music_track_change();
		Assert.Equal(gm.Track3, music.clip);
		GameManager.opt_volume = 0.8f;
		// The requested volume is capped at opt_volume: 0.22 stays 0.22, while 1 becomes 0.8.
		gm.music_volume(0.22f);
		Assert.Equal(0.22f, music.volume);
		gm.music_volume(1);
		Assert.Equal(0.8f, music.volume);
		GameManager.opt_sound = 1;
		gm.setSound();
		Assert.False(music.isPlaying);
		gm.music_start();
		Assert.False(music.isPlaying);
		gm.playMenuSound("Start");
		Assert.True(gm.audio.isPlaying);
		GameManager.opt_sound = 3;
		gm.setSound();
		Assert.True(music.isPlaying);
		gm.music_stop();
		Assert.False(music.isPlaying);
		gm.music_start();
		Engine.Quit();
		Assert.False(music.isPlaying);

		// Each ToggleSound press flips AudioListener.volume between 0 and 1, starting from 1.
		foreach (float volume in new[] { 0f, 1f, 0f, 1f })
		{
			Game.Press("ToggleSound");
			Assert.Equal(volume, AudioListener.volume);
			Engine.Frame();
		}
	}

	[Fact]
	public void LevelSoundsFollowTheSoundOption()
	{
		Game.Round(0);
		var spinner = GameObject.Find("Spinner");
		Assert.Equal("spinner", spinner.audio.clip.name);
		Assert.True(spinner.audio.isPlaying);
		// With opt_sound 2, level objects swap their clip for "silence" and do not play.
		Game.Round(0, () => PlayerPrefs.SetInt("opt_sound", 2));
		spinner = GameObject.Find("Spinner");
		Assert.Equal("silence", spinner.audio.clip.name);
		Assert.False(spinner.audio.isPlaying);
	}
}
