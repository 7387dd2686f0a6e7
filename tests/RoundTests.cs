/*
 * Plays whole rounds from Level1 back to _Title. Game.Round is called with a mode number, and the
 * tests check the countdown, scoring, each mode's end goal, the keys used during a round, and the
 * banners and help boxes. The state is read from GameManager's static fields and from GUI.Drawn,
 * which lists drawn items by text and style.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void FreePlayRoundCountsDownDrivesCollectsAndFadesBackToTheTitle()
	{
		Game.Start();
		PlayerPrefs.SetInt("gameModeNum", 0);
		Engine.Load("Level1");
		Engine.Frame();
		// The countdown runs from countdown_e_4 to countdown_e_1, and can_start stays false until
		// it finishes.
		Assert.Contains(GUI.Drawn, i => i.text == "countdown_e_4");
		Game.Until(() => GUI.Drawn.Any(i => i.text == "countdown_e_1"));
		Assert.False(GameManager.can_start);
		Game.Until(() => GameManager.can_start);
		Assert.DoesNotContain(GUI.Drawn, i => i.text == "trickmaster");
		var car = Game.Car.transform;
		float z = car.position.z;
		Input.SetAxis("Vertical", 1, 300);
		Game.Until(() => GameManager.bon100 == 1, 300);
		Assert.Equal(100, GameManager.genScore);
		Assert.True(car.position.z > z + 15);
		Assert.InRange(car.position.y, 0.2f, 1.5f);
		// Driving forward collects a 100 bonus. The score is drawn zero-padded to eight digits, so
		// 100 shows as "00000100".
		Assert.True(Game.Shows("00000100"));
		Game.Press("escape");
		Assert.Contains(GUI.Drawn, i => i.style == "well_done");
		Game.Until(() => Application.loadedLevelName == "_Title");
		Assert.Empty(Engine.Exceptions);
		Engine.Load("Level1");
		Game.Seconds(1);
		// Loading Level1 again shows "100", the score from the round just played.
		Assert.Contains(GUI.Drawn, i => i.text == "100");
	}

	[Fact]
	public void RoundPlacesPowerUpsBonusesAndSpawnsTheCar()
	{
		Game.Round(2, () => PlayerPrefs.SetInt("opt_quality", 0));
		foreach (var p in new[] { "bonus_nitro", "bonus_mirror", "bonus_superjump", "bonus_teleport", "bonus_gravity", "bonus_slider" })
			Assert.NotNull(GameObject.Find(p));
		// Six power-ups sit at six different x positions. Their _Powerups container and the
		// obstacle container are gone.
		Assert.Equal(6, new[] { "bonus_nitro", "bonus_mirror", "bonus_superjump", "bonus_teleport", "bonus_gravity", "bonus_slider" }.Select(p => At(p).x).Distinct().Count());
		Assert.Null(GameObject.Find("_Powerups"));
		Assert.Equal(3, GameObject.FindObjectsOfType<Collider>().Count(c => c.name == "bonus_100p"));
		Assert.Equal(4, GameManager.num_bonuses);
		Assert.Null(GameObject.Find("_Obsticles"));
		Assert.Equal(At("spawn").x, At("Car").x, 1);
		Assert.Equal(Game.Car.transform, GameManager.gTimer.follow.target);

		// Setting num_bonuses to 0 ends the round, and the title then shows the trophy.
		GameManager.num_bonuses = 0;
		Game.Until(() => Application.loadedLevelName == "_Title");
		Assert.True(GameManager.showTrophy);
	}

	[Fact]
	public void EachModeStartsItsCountersAndEndsOnItsGoal()
	{
		// Mode 5 with gameTime 2 counts gameTimer up and ends on its own.
		Game.Round(5, () => GameManager.gameTime = 2);
		Assert.Equal(0, GameManager.genScore);
		Game.Seconds(1);
		Assert.InRange(GameManager.gameTimer, 0.5f, 1.5f);
		Game.Until(() => Application.loadedLevelName == "_Title");

		Game.Round(1);
		// Mode 1 starts speedScore at 100000, and the round ends when it reaches 0.
		Assert.Equal(100000, GameManager.speedScore);
		Assert.True(Game.Shows("100000"));
		GameManager.speedScore = 0;
		Game.Until(() => Application.loadedLevelName == "_Title");

		Game.Round(3);
		Assert.Empty(Engine.Exceptions);
		// Mode 3 labels bubbles 1 to 11 with their own numbers, and 11 collected ends the round.
		for (int i = 1; i <= 11; i++) Assert.Equal(i.ToString(), GameObject.Find(i.ToString()).GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("_1to21"));
		Assert.Equal(0, GameManager.num_bonuses);
		GameManager.bubbleCount = 11;
		Game.Until(() => Application.loadedLevelName == "_Title");

		Game.Round(4);
		GameManager.superSpin = 20; GameManager.hangTime = 10;
		Game.Seconds(1);
		// In mode 4, superSpin 20 and hangTime 10 alone do not end the round; Wheelie 10 is needed
		// as well.
		Assert.Equal("Level1", Application.loadedLevelName);
		GameManager.Wheelie = 10;
		Game.Until(() => Application.loadedLevelName == "_Title");
	}

	[Fact]
	public void CountdownShowsTheBestRecordAndEscapeLeavesAtOnce()
	{
		Game.Start(() => PlayerPrefs.SetInt("gameModeNum", 0));
		GameManager.instance.bestFreeplay[0] = 1234;
		GameManager.instance.nameFreeplay[0] = "ann";
		Engine.Load("Level1");
		Game.Seconds(1);
		Assert.Contains(GUI.Drawn, i => i.text == "countdown_3");
		// The countdown shows the best freeplay score and its holder from slot 0. Escape during
		// the countdown reaches _Title within the same press.
		Assert.True(Game.Shows("1234"));
		Assert.True(Game.Shows("BY ann"));
		Game.Press("escape");
		Assert.Equal("_Title", Application.loadedLevelName);
	}

	[Fact]
	public void KeysPauseSlowDownToggleAndCapture()
	{
		var timer = Game.Round(0);
		Game.Press("Pause");
		Assert.True(GameManager.pausing);
		Assert.Contains(GUI.Drawn, i => i.text == "pause");
		float t = GameManager.gameTimer;
		Game.Seconds(1);
		// While paused, gameTimer does not advance and timeScale is 0.
		Assert.Equal(t, GameManager.gameTimer);
		Assert.Equal(0, Time.timeScale);
		Game.Press("Pause");
		Assert.False(GameManager.pausing);
		Input.Press("Slowmo", 10);
		Engine.Frames(5);
		// Slowmo held for 10 frames gives 0.2 while held. After 12 frames it has been released,
		// and the scale is back to 1.
		Assert.Equal(0.2f, Time.timeScale);
		Engine.Frames(7);
		Assert.Equal(1, Time.timeScale);
		bool fps = GameManager.opt_fps;
		Game.Press("f");
		Assert.NotEqual(fps, GameManager.opt_fps);
		// The fps toggle is written straight to PlayerPrefs.
		Assert.Equal(GameManager.opt_fps ? 1 : 0, PlayerPrefs.GetInt("opt_fps"));
		Game.Press("Change Camera");
		Assert.Equal(2, timer.follow.cam);
		Game.Press("Screengrab");
		Assert.True(Game.Asked("screenshot "));
		Game.Press("Pause");
		Game.Press("escape");
		Game.Seconds(0.5f);
		// Escape while paused cancels the round and shows game_cancelled before the title loads.
		Assert.Contains(GUI.Drawn, i => i.style == "game_cancelled");
		Game.Until(() => Application.loadedLevelName == "_Title");
	}

	[Fact]
	public void LeavingTheArenaScoresAndRespawns()
	{
		Game.Round(0);
		var car = Game.Car.transform;
		car.position = new Vector3(0, -60, 0);
		Game.Until(() => GameManager.outofarena_num == 1, 80);
		// Falling out of the arena counts once and scores 7500, shows the outofarena banner, and
		// respawns the car at the spawn point.
		Assert.Equal(7500, GameManager.genScore);
		Engine.Frame();
		Assert.Contains(GUI.Drawn, i => i.style == "outofarena");
		Game.Until(() => car.position.y > -1, 200);
		Assert.Equal(At("spawn").x, car.position.x, 1);
		Game.Seconds(2);
		Assert.Null(GameObject.Find("teleport_particles(Clone)"));
	}

	[Fact]
	public void HardAreaShowsItsBannerForTwoSeconds()
	{
		Game.Round(0);
		Game.Car.transform.position = At("hardarea_1");
		Game.Until(() => GameManager.hardtoreach_num == 1, 10);
		// Reaching the hard area scores 20000, and its banner clears again within 200 frames.
		Assert.Equal(20000, GameManager.genScore);
		Engine.Frames(2);
		Assert.Contains(GUI.Drawn, i => i.style == "hardtoreach");
		Game.Until(() => !GameManager.hardtoreach, 200);
	}

	[Fact]
	public void PowerUpHelpBoxesCloseByClickOrEnter()
	{
		Game.Round(0);
		Game.Car.transform.position = At("bonus_nitro");
		Game.Until(() => GameManager.nitroEnabled, 10);
		Engine.Frame();
		Assert.True(Game.Shows("NITRO Power-Up"));
		// The nitro help box closes by clicking its text, and the gravity box by pressing return.
		Game.Click("CLICK THIS OR PRESS ENTER TO CLOSE");
		Assert.False(GameManager.showNitro);
		Game.Seconds(0.6f);
		Game.Car.transform.position = At("bonus_gravity");
		Game.Until(() => GameManager.gravityEnabled, 10);
		Engine.Frame();
		Assert.True(Game.Shows("GRAVITY Power-Up"));
		Game.Press("return");
		Assert.False(GameManager.showGravity);
	}
}
