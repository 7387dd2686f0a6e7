/*
 * Checks the race HUD, covering the speed read-outs, the nitro gauge and its drain and recharge,
 * the icon stacking, the mode-dependent scoreboard, the three camera views with the bubble arrow,
 * and the rear mirror layout. Each test starts a round with Game.Round, changes GameManager fields
 * or presses inputs, then inspects GUI.Drawn through the Drawn helper or object transforms.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests
{
	/// <summary>
	/// LastOrDefault returns the most recently drawn item with this text, or null when none was
	/// drawn; the mirror test relies on the null to prove the mirror is hidden.
	/// </summary>
	static GUIItem Drawn(string text) { return GUI.Drawn.LastOrDefault(i => i.text == text); }

	[Fact]
	public void HudShowsSpeedNitroAndIconsInPickupOrder()
	{
		Game.Round(0);
		Input.SetAxis("Vertical", 1, 120);
		Game.Seconds(2);
		// A three-character value other than "000" shows that the speed read-out moved off zero
		// after two seconds of full throttle.
		Assert.True(GUI.Drawn.Any(i => i.style == "interface_values_big" && i.text.Length == 3 && i.text != "000"));
		Assert.Contains(GUI.Drawn, i => i.text.StartsWith("speedo_") && i.text != "speedo_0");
		GameManager.mirrorEnabled = true;
		Engine.Frame();
		GameManager.nitroEnabled = true;
		Game.Seconds(2);
		// The mirror was enabled one frame before nitro, so its icon sits in the lowest 65-pixel
		// slot and the nitro icon in the next slot up, each with 10 pixels of tolerance.
		Assert.InRange(Drawn("icon_mirror").rect.y, UnityEngine.Screen.height - 65 - 10, UnityEngine.Screen.height - 65);
		Assert.InRange(Drawn("icon_nitro").rect.y, UnityEngine.Screen.height - 130 - 10, UnityEngine.Screen.height - 130);
		Assert.NotNull(Drawn("nitro_50"));
	}

	[Fact]
	public void NitroDrainsWhileHeldAndRechargesUpToFifty()
	{
		Game.Round(0);
		Game.Seconds(1);
		GameManager.nitroEnabled = true;
		GameManager.nitroTime = 50;
		// The key is held for 31 frames but only 30 run, so it is still down when the nitro
		// multiplier (2.5) and the drained time (50 down to about 45) are checked.
		Input.Press("nitro", 31);
		Engine.Frames(30);
		Assert.Equal(2.5f, GameManager.nitro);
		Assert.InRange(GameManager.nitroTime, 44f, 46f);
		// With only 0.1 left, one frame empties the tank to 0 and the multiplier falls back to 1
		// even though the key is still held.
		GameManager.nitroTime = 0.1f;
		Engine.Frame();
		Assert.Equal(1f, GameManager.nitro);
		Assert.Equal(0f, GameManager.nitroTime);
		Engine.Frames(40);
		Assert.InRange(GameManager.nitroTime, 0.5f, 1.5f);
		// Starting from 49.99, three frames of recharge must stop at exactly 50, not go past it.
		GameManager.nitroTime = 49.99f;
		Engine.Frames(3);
		Assert.Equal(50f, GameManager.nitroTime);
	}

	[Fact]
	public void ScoreboardFollowsTheGameMode()
	{
		Game.Round(2);
		Assert.True(Game.Shows("04"));
		Assert.NotNull(Drawn("guiBonusRoundup"));
		Game.Round(3);
		Assert.True(Game.Shows("01"));
		// In round 3 a nextBubble of 12 turns the "01" counter into "--"; in round 4 a superSpin
		// of 20 shows "DONE".
		GameManager.nextBubble = 12;
		Engine.Frame();
		Assert.True(Game.Shows("--"));
		Game.Round(4);
		GameManager.superSpin = 20;
		Engine.Frame();
		Assert.True(Game.Shows("DONE"));
	}

	[Fact]
	public void CameraCyclesItsThreeViewsAndTheBubbleArrowFollows()
	{
		var timer = Game.Round(3);
		var arrow = Game.Car.transform.Find("Arrow");
		Assert.True(arrow.gameObject.active);
		Assert.Equal(0.8f, arrow.renderer.material.color.a, 2);
		float x = arrow.localPosition.x;
		var view = Game.Car.transform.InverseTransformPoint(timer.follow.transform.position);
		// View 1 must sit behind the car, more than 6 units back in car-local space, and within 1
		// unit of its centre line.
		Assert.True(view.z < -6 && Mathf.Abs(view.x) < 1, "view 1 at " + view);
		Game.Press("Change Camera");
		Assert.Equal(2, timer.follow.cam);
		Game.Seconds(0.5f);
		Game.Press("Change Camera");
		Assert.Equal(3, timer.follow.cam);
		Engine.Frames(2);
		Assert.Equal(Game.Car.transform.Find("camPOV").position, timer.follow.transform.position);
		// In the POV view the arrow shifts 9 units along local x and its alpha drops from 0.8 to
		// 0.2; switching back to view 1 restores the original x.
		Assert.Equal(x + 9, arrow.localPosition.x, 2);
		Assert.Equal(0.2f, arrow.renderer.material.color.a, 2);
		Game.Seconds(0.5f);
		Game.Press("Change Camera");
		Assert.Equal(1, timer.follow.cam);
		Engine.Frame();
		Assert.Equal(x, arrow.localPosition.x, 2);

		Game.Round(0);
		Assert.False(Game.Car.transform.Find("Arrow").gameObject.active);
	}

	[Fact]
	public void MirrorIsPlacedByTheOptionAndScreenWidth()
	{
		Game.Round(0);
		var mirror = Game.Car.transform.Find("Mirror").gameObject;
		Assert.False(mirror.active);
		Game.Press("rearViewmirror");
		Assert.Equal(3, GameManager.opt_mirror);
		Assert.True(mirror.active);
		// dX scales a 1200-wide layout to the 1024-pixel screen, so option 3 puts the right edge
		// at 1024 - 5*0.853 ≈ 1019.7 with a width of about -170.7.
		float dX = 1024f / 1200f;
		Assert.Equal(1024 - 5 * dX, Drawn("mirror_rt").rect.x, 1);
		Assert.Equal(-200 * dX, Drawn("mirror_rt").rect.width, 1);
		Game.Press("rearViewmirror");
		Assert.False(mirror.active);
		Assert.Null(Drawn("mirror_rt"));
		Game.Press("rearViewmirror");
		Assert.Equal(205 * dX, Drawn("mirror_rt").rect.x, 1);
		Game.Press("rearViewmirror");
		Assert.Equal(90, Drawn("mirror_back").rect.y);
		Assert.Equal(0.8f, Drawn("mirror_overlay").alpha, 2);
		// The private mat field is read by reflection to confirm that the mirror material samples
		// the mapRT texture of mapCamera.
		var mat = (Material)typeof(mapCamera).GetField("mat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mirror.GetComponent<mapCamera>());
		Assert.Equal(mirror.GetComponent<mapCamera>().mapRT, mat.GetTexture("_MainTex"));

		GameManager.gTimer.faderBack = 0.5f;
		Engine.Frame();
		Assert.Contains(GUI.Drawn, i => i.style == "black" && i.alpha == 0.5f);

		// At 1280x800, four presses give a different layout, with the backing at y 5 and the
		// texture at 1280/2 + 100 = 740.
		Game.Round(1, () => UnityEngine.Screen.SetResolution(1280, 800, false));
		Game.Press("rearViewmirror");
		Game.Press("rearViewmirror");
		Game.Press("rearViewmirror");
		Game.Press("rearViewmirror");
		Assert.Equal(5, Drawn("mirror_back").rect.y);
		Assert.Equal(1280 / 2 + 100, Drawn("mirror_rt").rect.x);
	}
}
