/*
 * Tests gamepad binding and the stored map. On the setup screen an input is bound by clicking its
 * name, then pressing a button or moving an axis, then clicking the name again. The bindings are
 * saved in PlayerPrefs: axes under their own keys, and the rest in "GamePadInputSettings" as
 * comma-separated entries where 99_99 marks an unbound slot. Later tests read the map back through
 * findInput and the static StateButton helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamepadTests
{
	/// <summary>
	/// Builds a new GamepadController that copies the running instance's InputNames and InputIDs.
	/// It checks what a freshly created controller reads from the saved map.
	/// </summary>
	static GamepadController Another()
	{
		GamepadController gp = null;
		Engine.Build(() =>
		{
			gp = new GameObject("GamepadController2").AddComponent<GamepadController>();
			gp.InputNames = GamepadController.instance.InputNames;
			gp.InputIDs = GamepadController.instance.InputIDs;
		});
		return gp;
	}

	[Fact]
	public void SetupScreenBindsButtonsAndAxesAndTheMapLoadsAgain()
	{
		Game.Start();
		GamepadController.Configure(true);
		Engine.Frame();
		Assert.True(Game.Shows("Click an INPUT you would like to set"));
		Game.Click("Jump");
		Engine.Frame();
		// While a binding is waiting for input, the other input entries are drawn disabled.
		Assert.Contains(GUI.Drawn, i => i.text == "Pause" && !i.enabled);
		Input.Press("joystick button 3", 2);
		Engine.Frames(2);
		Game.Click("Jump");
		Assert.True(Game.Shows("Button #3"));
		Game.Click("Accel/Rev");
		Input.SetAxis("03", 1, 5);
		Engine.Frames(2);
		Game.Click("Accel/Rev");
		Assert.True(Game.Shows("Axis #3"));
		Game.Click("Left/Right");
		Input.SetAxis("05", -1, 5);
		Engine.Frames(2);
		Game.Click("Left/Right");
		// "#2" picks the second Left/Right entry, the one stored as axisSpinX.
		Program.Run(Program.Words("click Left/Right #2"));
		Input.SetAxis("06", 1, 5);
		Engine.Frames(2);
		Program.Run(Program.Words("click Left/Right #2"));
		Assert.Equal(6, PlayerPrefs.GetInt("axisSpinX"));
		Assert.Equal(3, PlayerPrefs.GetInt("axisAccel"));
		// Binding button 3 writes 5_333 into the fourth slot, and the first three slots stay
		// unbound.
		Assert.StartsWith("99_99,99_99,99_99,5_333,", PlayerPrefs.GetString("GamePadInputSettings"));
		GamepadController.Configure(false);

		var gp = Another();
		Assert.Equal(3, gp.findInput("JUMP"));
		Assert.Equal(99, gp.findInput("PAUSE"));
		GamepadController.enableGamepad();
		Input.SetAxis("03", 1, 2);
		Input.SetAxis("05", 0.5f, 2);
		Engine.Frame();
		// Holding the accel axis at +1 reads as -1, so the accel input is inverted. Steering
		// passes through unchanged.
		Assert.Equal(-1, GamepadController.inputAccel);
		Assert.Equal(0.5f, GamepadController.inputSteer);
	}

	[Fact]
	public void ButtonStatesFollowTheBoundButtonAndShowTheirHint()
	{
		// A 20-entry map with 5_334 at index 4 binds JUMP to button 4. Down is true only on the
		// first frame and Up only once the button is released.
		Game.Start(() => PlayerPrefs.SetString("GamePadInputSettings", string.Join(",", Enumerable.Range(0, 20).Select(i => i == 4 ? "5_334" : "99_99"))));
		Input.Press("joystick button 4", 2);
		Engine.Frame();
		Assert.True(GamepadController.StateButtonDown("JUMP"));
		Assert.True(GamepadController.StateButton("JUMP"));
		Assert.False(GamepadController.StateButtonUp("JUMP"));
		Assert.False(GamepadController.StateButton("PAUSE"));
		Engine.Frame();
		Assert.True(Game.Shows("Jump"));
		Assert.False(GamepadController.StateButtonDown("JUMP"));
		Engine.Frame();
		Assert.True(GamepadController.StateButtonUp("JUMP"));
		Game.Seconds(1);
		Assert.False(Game.Shows("Jump"));

		// With the gamepad option on and axisAccel 2, holding axis 02 at -1 drives the car
		// forward.
		Game.Round(0, () => { PlayerPrefs.SetInt("opt_gamepad", 1); PlayerPrefs.SetInt("axisAccel", 2); PlayerPrefs.SetInt("axisSteer", 1); });
		Assert.True(Game.Shows("Input set to GamePad..."));
		Input.SetAxis("02", -1, 120);
		Game.Seconds(2);
		Assert.True(Game.Car.GetComponent<Car>().myRM > 5);
	}

	[Fact]
	public void AMapOfTheWrongLengthIsKeptOut()
	{
		// A two-entry map has the wrong length, so JUMP stays at 99, the unbound value.
		Game.Start(() => PlayerPrefs.SetString("GamePadInputSettings", "5_334,1_330"));
		Assert.Equal(99, GamepadController.instance.findInput("JUMP"));
	}
}
