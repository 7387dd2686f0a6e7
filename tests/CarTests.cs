/*
 * Checks the car's driving behaviour inside a live round. Each fact starts a round with Game.Round
 * and advances simulated time with Game.Seconds, Engine.Frames or Game.Until. It feeds controls
 * through Input.SetAxis, Input.Press and Game.Press, then asserts on the car's transform, its
 * rigidbody and the public fields of its Car component. Powers, scores and trick counters are
 * static fields on GameManager, so tests switch powers on by assigning those statics directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so a missing or already
	/// collected object makes this helper throw instead of returning a default position.
	/// </summary>
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>
	/// Returns the signed yaw change from a to b, folded into -180..180 so a turn across 0/360
	/// stays small. Example: a=350, b=10 gives (10-350)%360 = -340, which is below -180, so 20 is
	/// returned.
	/// </summary>
	static float Turn(float a, float b) { float d = (b - a) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }
	/// <summary>
	/// The Car component is looked up again on every read, so it always refers to the car of the
	/// current round.
	/// </summary>
	static Car Logic { get { return Game.Car.GetComponent<Car>(); } }

	[Fact]
	public void CarRidesOnItsSuspensionAcceleratesSteersAndBrakesWithSkids()
	{
		Game.Round(0);
		var car = Game.Car.transform;
		Game.Seconds(1);
		// A height between 0.4 and 0.9 after one second shows the body is resting on its
		// suspension, neither sunk to the ground nor thrown upward.
		Assert.InRange(car.position.y, 0.4f, 0.9f);
		Assert.False(Logic.offGround);
		Input.SetAxis("Vertical", 1, 180);
		Game.Seconds(3);
		Assert.True(Logic.myRM > 10, "speed " + Logic.myRM);
		float heading = car.eulerAngles.y;
		Input.SetAxis("Vertical", 1, 60);
		Input.SetAxis("Horizontal", 1, 60);
		Game.Seconds(1);
		// Turn is used so that a heading just below 360 turning past 0 still reads as a small
		// positive change. The 2..90 range needs a real turn without a spin.
		Assert.InRange(Turn(heading, car.eulerAngles.y), 2f, 90f);
		Input.Press("brake", 30);
		Engine.Frames(5);
		var skid = car.Find("Wheel_BL/Skid");
		Assert.True(skid.GetComponent<WheelSkids>().emit);
		// The trail time is read one frame after emit is first seen true.
		Engine.Frame();
		Assert.Equal(1, skid.GetComponent<TrailRenderer>().time);
		Assert.True(Logic.audio_brakes.isPlaying);
		// By now 36 frames have passed since the 30-frame brake press, so the brake is released.
		// The skids must have stopped, and hard braking at speed must not have tipped the car
		// over.
		Engine.Frames(30);
		Assert.False(skid.GetComponent<WheelSkids>().emit);
		Assert.True(car.up.y > 0.9f && car.position.y > 0.4f, "upright after braking " + car.up);
	}

	[Fact]
	public void JumpSuperJumpAndResets()
	{
		Game.Round(0);
		var car = Game.Car.transform;
		Game.Seconds(1);
		// A plain jump must give more than 2 upward on the very next frame. With superjumpEnabled
		// the same press must give more than 6.
		Input.Press("jump", 1);
		Engine.Frame();
		Assert.True(Game.Car.rigidbody.velocity.y > 2);
		Game.Seconds(2);
		GameManager.superjumpEnabled = true;
		Input.Press("jump", 1);
		Engine.Frame();
		Assert.True(Game.Car.rigidbody.velocity.y > 6);
		Game.Seconds(4);
		Vector3 before = car.position;
		// A reset lifts the car 0.65 in place, compared to one decimal place, and sets the
		// resetting flag.
		Game.Press("reset");
		Assert.Equal(before.y + 0.65f, car.position.y, 1);
		Assert.True(GameManager.resetting);

		// Holding left ctrl with reset soon after the previous reset leaves the car at x=30. Only
		// after 26 more seconds does the same combination move it to the spawn point.
		car.position = new Vector3(30, 0.6f, 30);
		Input.Press("left ctrl", 3);
		Game.Press("reset");
		Assert.Equal(30, car.position.x, 0);
		Game.Seconds(26);
		Input.Press("left ctrl", 3);
		Game.Press("reset");
		Assert.Equal(At("spawn").x, car.position.x, 1);
	}

	[Fact]
	public void MirrorFlipAndHeadlightsAtNight()
	{
		Game.Round(0, () => PlayerPrefs.SetInt("opt_nighttime", 1));
		var car = Game.Car.transform;
		Game.Seconds(1);
		float yaw = car.eulerAngles.y;
		// Mirror does nothing while mirrorEnabled is false. Once it is enabled, the car turns a
		// half circle, measured with Turn so either direction passes.
		Game.Press("mirror");
		Assert.Equal(yaw, car.eulerAngles.y, 0);
		GameManager.mirrorEnabled = true;
		Game.Press("mirror");
		Assert.Equal(180, Mathf.Abs(Turn(yaw, car.eulerAngles.y)), 0);
		bool on = Logic.headlightL.active;
		Game.Press("Headlights");
		Assert.NotEqual(on, Logic.headlightL.active);
		Assert.True(GameObject.Find("NightLight") != null);
	}

	[Fact]
	public void HangTimeAndSuperSpinInTheAir()
	{
		Game.Round(0);
		var car = Game.Car.transform;
		// Starting 60 up keeps the car airborne long enough for both air tricks. Spinning it at 6
		// rad/s about the vertical axis has to register one superSpin before hang time is counted.
		car.position = new Vector3(0, 60, 0);
		Engine.Frames(2);
		Game.Car.rigidbody.angularVelocity = new Vector3(0, 6, 0);
		Game.Until(() => GameManager.superSpin == 1, 120);
		Assert.True(GameObject.Find("superspinout") != null);
		Game.Until(() => GameManager.hangTime == 1, 200);
		Assert.True(GameManager.genScore > 2500 + 250);
		Game.Until(() => !Logic.offGround, 200);
		// Landing must start a tyre sound and a crash sound. Clips are matched by name prefix, so
		// any variant of each passes.
		Assert.True(Logic.audio_tyre.isPlaying);
		Assert.StartsWith("tyre", Logic.audio_tyre.clip.name);
		Assert.True(Logic.audio_crash.isPlaying);
		Assert.StartsWith("crash_", Logic.audio_crash.clip.name);
	}

	[Fact]
	public void WheelieShiftsTheCentreOfMassAndCountsWhenTheFrontLifts()
	{
		Game.Round(0);
		Game.Seconds(1);
		var body = Game.Car.rigidbody;
		// The commands run through Program.Words and Program.Run, the same path as a text script:
		// LeftShift and up held for 240, throttle held at 1, then 25 frames.
		foreach (var command in new[] { "hold LeftShift 240", "hold up 240", "hold Vertical 1 240", "frames 25" }) Program.Run(Program.Words(command));
		// While the wheelie is held, the centre of mass moves back and the mass rises above myMass
		// by more than 2. After Wheelie counts, both must return exactly to the Car's stored
		// values.
		Assert.True(body.centerOfMass.z < -0.3f);
		Assert.True(body.mass > Logic.myMass + 2);
		Game.Until(() => GameManager.Wheelie == 1, 200);
		Engine.Frames(2);
		Assert.Equal(Logic.centerOfMass, body.centerOfMass);
		Assert.Equal(Logic.myMass, body.mass);
	}

	[Fact]
	public void EveryPickupScoresAndEnablesItsPower()
	{
		Game.Round(0);
		var car = Game.Car.transform;
		// Take places the car on the named object, gives the trigger three frames, then waits 0.6
		// s before the caller touches the next pickup.
		void Take(string name) { car.position = At(name); Engine.Frames(3); Game.Seconds(0.6f); }
		Take("bonus_nitro");
		Assert.True(GameManager.nitroEnabled);
		Take("bonus_mirror");
		Assert.True(GameManager.mirrorEnabled);
		Take("bonus_superjump");
		Assert.True(GameManager.superjumpEnabled);
		Take("bonus_gravity");
		// The gravity pickup changes the global Physics.gravity. Reloading Level1 at the end must
		// restore -9.81, so the change does not outlast the level.
		Assert.Equal(-6.81f, Physics.gravity.y, 2);
		Take("bonus_slider");
		Assert.True(GameManager.sliderEnabled);
		Assert.Equal(0.7f, Logic.wheelFL_trail.renderer.material.GetColor("_TintColor").g, 2);
		Take("bonus_teleport");
		Assert.True(GameManager.teleportEnabled);
		Assert.Equal(2, GameManager.numTeleports);
		// Six power-ups were taken at 2500 each, giving 15000. A taken pickup is removed from the
		// scene.
		Assert.Equal(6 * 2500, GameManager.genScore);
		Assert.Null(GameObject.Find("bonus_nitro"));
		Take("Lantern_1");
		Assert.Equal(1, GameManager.bon5000);
		// A teleport pad moves the car to its partner pad (myTeleport_1's z) and is not used up.
		Take("myTeleport_0");
		Assert.Equal(At("myTeleport_1").z, car.position.z, 0);
		Assert.NotNull(GameObject.Find("myTeleport_0"));
		GameManager.genScore = 0;
		// ToList gathers the names before any Take runs. The lazy Where/Select query is therefore
		// never enumerated while pickups are being destroyed.
		foreach (var b in GameObject.FindObjectsOfType<Collider>().Where(c => c.name.StartsWith("bonus_")).Select(c => c.name).ToList())
			Take(b);
		// The remaining bonuses are three 100s, one 500 and one 5000: 300+500+5000 = 5800. bon5000
		// reads 2 because the lantern already added one.
		Assert.Equal(3 * 100 + 500 + 5000, GameManager.genScore);
		Assert.Equal(new[] { 3, 1, 2 }, new[] { GameManager.bon100, GameManager.bon500, GameManager.bon5000 });
		Engine.Load("Level1");
		Engine.Frame();
		Assert.Equal(-9.81f, Physics.gravity.y, 2);
	}

	[Fact]
	public void BubblesMustBeTakenInOrder()
	{
		Game.Round(3);
		var car = Game.Car.transform;
		// Touching bubble 2 first shows collectedError, both as an object and as a drawn GUI item,
		// and leaves nextBubble at 1. Bubble 1 then advances it to 2 and is removed, and the error
		// clears within two seconds.
		car.position = At("2");
		Engine.Frames(3);
		Assert.True(GameObject.Find("collectedError") != null);
		Assert.Contains(GUI.Drawn, i => i.text == "collectedError");
		Assert.Equal(1, GameManager.nextBubble);
		Game.Seconds(0.6f);
		car.position = At("1");
		Engine.Frames(3);
		Assert.Equal(2, GameManager.nextBubble);
		Assert.Equal(1, GameManager.bubbleCount);
		Assert.Null(GameObject.Find("1"));
		Game.Seconds(2);
		Assert.Null(GameObject.Find("collectedError"));
	}
}
