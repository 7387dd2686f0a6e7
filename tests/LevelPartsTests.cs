/*
 * Builds single level parts in an otherwise empty scene and checks how they move and react to
 * triggers. Part creates a named object at a position and returns the requested component. Ball
 * creates a sphere with a gravity-free rigidbody, which tests move by setting its position to fire
 * triggers. Recorder logs what touches an object. Scene changes are made inside Engine.Build, and
 * then time is advanced and positions, angles and velocities are compared with fixed figures.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Records the trigger and collision messages an object gets.</summary>
public class Recorder : MonoBehaviour
{
	/// <summary>
	/// Names are kept in arrival order, duplicates included.
	/// </summary>
	public readonly List<string> heard = new List<string>();
	void OnCollisionEnter(Collision c) { heard.Add(c.collider.name); }
	void OnTriggerEnter(Collider c) { heard.Add(c.name); }
}

public class LevelPartsTests
{
	static T Part<T>(string name, Vector3 pos) where T : Component
	{
		T c = null;
		// A new GameObject always has a Transform, so Part<Transform> returns that one instead of
		// adding another. Other types are added.
		Engine.Build(() => { var go = new GameObject(name); go.transform.position = pos; c = go.GetComponent<T>() ?? go.AddComponent<T>(); });
		return c;
	}

	static GameObject Ball(Vector3 pos)
	{
		GameObject ball = null;
		Engine.Build(() =>
		{
			ball = new GameObject("Pinball");
			ball.transform.position = pos;
			// Without gravity the ball stays exactly where it is placed, and only the parts'
			// pushes change its velocity.
			ball.AddComponent<Rigidbody>().useGravity = false;
			ball.AddComponent<SphereCollider>();
		});
		return ball;
	}

	[Fact]
	public void SpinningPartsTurnAtTheirRates()
	{
		Game.Start();
		var p1 = Part<Platform_01>("p1", Vector3.zero);
		var p2 = Part<Platform_02>("p2", Vector3.zero);
		var arrows = Part<teleport_Spin_Arrows>("arrows", Vector3.zero);
		var middle = Part<teleport_Spin_MIddle>("middle", Vector3.zero);
		var cam = Part<Camera>("cam", new Vector3(0, 0, 10));
		cam.tag = "MainCamera";
		var bubble = Part<bonus_1to41_Spinner>("bubble", Vector3.zero);
		var spin = Part<Animation>("spin", Vector3.zero);
		spin.AddClip(new AnimationClip("spin", 1), "spin");
		spin.gameObject.AddComponent<Platform_Spin_Long>();
		Game.Seconds(1);
		// After one second, p1 stands at 31° and p2 at -17° (read as 343) about z, the arrows at
		// 350° and the middle at 60° about x.
		Assert.Equal(31, p1.transform.eulerAngles.z, 0);
		Assert.Equal(360 - 17, p2.transform.eulerAngles.z, 0);
		Assert.Equal(350, arrows.transform.eulerAngles.x, 0);
		Assert.Equal(60, middle.transform.eulerAngles.x, 0);
		// The bubble turns to face the camera placed at +z, so its forward axis ends up along z.
		Assert.Equal(1, bubble.transform.forward.z, 2);
		// Platform_Spin_Long does not start its clip straight away; the test waits up to 12 * 60
		// frames for it.
		Assert.False(spin.isPlaying);
		Game.Until(() => spin.isPlaying, 12 * 60);
	}

	[Fact]
	public void SlidingPlatformsEaseOutWaitAndComeBack()
	{
		Game.Start();
		var p4 = Part<Platform_04>("p4", Vector3.zero);
		var p5 = Part<Platform_05>("p5", Vector3.zero);
		// p4 eases out to z -10.01181 in about 4.5–4.7 s, by which time p5 sits near y -0.385. p4
		// holds there for at least 1.5 s and then returns to 0.
		Game.Until(() => p4.transform.localPosition.z <= -10.01181f, 8 * 60);
		Assert.InRange(Time.time, 4.5f, 4.7f);
		Assert.InRange(p5.transform.localPosition.y, -0.39f, -0.38f);
		Game.Seconds(1.5f);
		Assert.True(p4.transform.localPosition.z <= -10.01181f);
		Game.Until(() => p4.transform.localPosition.z >= 0, 8 * 60);

		var p9 = Part<Rigidbody>("p9", Vector3.zero);
		Engine.Build(() => p9.gameObject.AddComponent<Platform_09_2>());
		// Platform_09_2 sets its rigidbody's mass to ten million.
		Assert.Equal(10000000f, p9.mass);
	}

	[Fact]
	public void PinballPartsPushPunchAndReturnTheBall()
	{
		Game.Start();
		var target = Part<Transform>("target", new Vector3(10, 0, 0));
		var kicker = Part<BoxCollider>("kicker", new Vector3(100, 0, 0));
		kicker.isTrigger = true;
		Engine.Build(() => kicker.gameObject.AddComponent<Level4_Collider>().paddle_target = target);
		var ball = Ball(new Vector3(100, 0, 0));
		Engine.Frames(3);
		// The kicker sends the ball toward its paddle_target at speed 90. The target lies in -x
		// from the kicker, so x velocity is -90.
		Assert.Equal(-90, ball.rigidbody.velocity.x, 0);

		var paddles = Part<Animation>("paddles", new Vector3(200, 0, 0));
		paddles.AddClip(new AnimationClip("flip", 1), "flip");
		var paddle = Part<BoxCollider>("paddle", new Vector3(200, 0, 0));
		paddle.isTrigger = true;
		paddle.transform.parent = paddles.transform;
		Engine.Build(() => paddle.gameObject.AddComponent<Level4_Paddles>());
		ball.rigidbody.velocity = Vector3.zero;
		ball.transform.position = new Vector3(200, 0, 0);
		Engine.Frames(3);
		// A ball entering a paddle trigger plays the animation on the paddle's parent.
		Assert.True(paddles.isPlaying);

		var clip = new AnimationClip("punch", 1);
		// The clip event calls move_puncher with 2 at 0.1 s, which shifts the puncher 2 back along
		// z from its home.
		clip.AddEvent(new AnimationEvent { functionName = "move_puncher", time = 0.1f, floatParameter = 2 });
		var punch = Part<Animation>("punch", Vector3.zero);
		punch.AddClip(clip, "punch");
		Engine.Build(() => { var c = punch.gameObject.AddComponent<BoxCollider>(); c.isTrigger = true; punch.gameObject.AddComponent<Level4_Punch>(); });
		Engine.Frame();
		Vector3 home = new Vector3(-26.43706f, -6.104779f, 52.62513f);
		// Level4_Punch moves its object to a fixed home position on its own, whatever position
		// Part gave it.
		Assert.Equal(home, punch.transform.position);
		ball.transform.position = home;
		Engine.Frames(3);
		// A ball touching the punch is given z velocity -50.
		Assert.Equal(-50, ball.rigidbody.velocity.z, 0);
		Game.Seconds(0.5f);
		Assert.Equal(home.z - 2, punch.transform.position.z, 2);

		var back = Part<BoxCollider>("ballreturn", new Vector3(300, 0, 0));
		back.isTrigger = true;
		Engine.Build(() => back.gameObject.AddComponent<BallReturn>());
		ball.rigidbody.velocity = Vector3.zero;
		ball.transform.position = new Vector3(300, 0, 0);
		Engine.Frames(3);
		// BallReturn puts the ball at a fixed return point.
		Assert.Equal(new Vector3(-26.3213f, -6.224166f, 43.32477f), ball.transform.position);
	}

	[Fact]
	public void LeverRaisesAndLowersTheGate()
	{
		Game.Start();
		var gate = Part<Transform>("gate", Vector3.zero);
		var leverAnim = Part<Animation>("lever", Vector3.zero);
		leverAnim.AddClip(new AnimationClip("Lever_Down", 1), "Lever_Down");
		leverAnim.AddClip(new AnimationClip("Lever_Up", 1), "Lever_Up");
		var wall = Part<BoxCollider>("wall", new Vector3(0, 50, 0));
		var trigger = Part<BoxCollider>("leverTrigger", new Vector3(50, 0, 0));
		trigger.isTrigger = true;
		Engine.Build(() =>
		{
			var sound = trigger.gameObject.AddComponent<AudioSource>();
			var lever = trigger.gameObject.AddComponent<Level7_Lever>();
			// The wall collider is set as ignore, and the lever and gate clips are given lengths
			// of 0.5 and 10.
			lever.ignore = wall; lever.gate = gate.gameObject; lever.leverGO = leverAnim.gameObject;
			lever.leverSound = new AudioClip("lever", 0.5f); lever.gateSound = new AudioClip("gate", 10);
		});
		var ball = Ball(new Vector3(50, 0, 0));
		Engine.Frames(3);
		// A ball in the trigger plays Lever_Down and raises the gate to at least 20. After the
		// ball has been away for 7 s, coming back plays Lever_Up and lowers the gate below -0.5.
		Assert.Equal("Lever_Down", leverAnim.playing);
		Game.Until(() => gate.position.y >= 20, 10 * 60);
		ball.transform.position = new Vector3(0, -100, 0);
		Game.Seconds(7);
		ball.transform.position = new Vector3(50, 0, 0);
		Engine.Frames(3);
		Assert.Equal("Lever_Up", leverAnim.playing);
		Game.Until(() => gate.position.y <= -0.5f, 10 * 60);
	}

	[Fact]
	public void QualityAndNightSwitchShadowsLightsAndMaterials()
	{
		// At quality 2 by day, the car casts shadows, the main light uses soft shadows, and the
		// bonus light is vertex-lit. The Crate uses its "day" material on layer 17, and the dome
		// gets gTimer's cube map.
		Game.Round(0, () => { PlayerPrefs.SetInt("opt_quality", 2); PlayerPrefs.SetInt("opt_nighttime", 0); });
		Assert.True(Game.Car.renderer.castShadows);
		Assert.True(GameObject.Find("Dome").renderer.receiveShadows);
		Assert.Equal(LightShadows.Soft, GameObject.Find("MainLight").light.shadows);
		Assert.Equal(LightRenderMode.ForceVertex, GameObject.Find("BonusLight").light.renderMode);
		Assert.Null(GameObject.Find("_Night"));
		Assert.Equal("day", GameObject.Find("Crate").renderer.material.name);
		Assert.Equal(17, GameObject.Find("Crate").layer);
		Assert.Equal(GameManager.gTimer.myCubeMap, GameObject.Find("Dome").renderer.material.GetTexture("_Cube"));
		Assert.NotNull(GameObject.Find("FakeShadow"));

		var map = GameManager.gTimer.myCarLightMap;
		for (int x = 0; x < 2; x++) for (int y = 0; y < 2; y++) map.SetPixel(x, y, new Color(0.5f, 0.1f, 0.95f));
		Game.Seconds(1);
		Color c = Game.Car.renderer.material.color;
		// The car's colour is not the lightmap colour itself. With every texel at 0.5, 0.1, 0.95
		// it settles at 0.5, 0.15, 0.85 with alpha 0.
		Assert.Equal(0.5f, c.r, 2); Assert.Equal(0.15f, c.g, 2); Assert.Equal(0.85f, c.b, 2); Assert.Equal(0f, c.a);

		Game.Round(0, () => { PlayerPrefs.SetInt("opt_quality", 0); PlayerPrefs.SetInt("opt_nighttime", 1); });
		// At quality 0 by night, shadows are off, the bonus light is removed, the _Night object is
		// present, and the car's LightProbe is disabled.
		Assert.False(Game.Car.renderer.castShadows);
		Assert.Equal(LightShadows.None, GameObject.Find("MainLight").light.shadows);
		Assert.Null(GameObject.Find("BonusLight"));
		Assert.NotNull(GameObject.Find("_Night"));
		Assert.False(Game.Car.GetComponent<LightProbe>().enabled);

		GameManager.env_choice = 3;
		Engine.Load("_Title");
		Engine.Frame();
		// The title car takes the cube map named after env_choice.
		Assert.Equal("cube_3", GameObject.Find("TitleCar").renderer.material.GetTexture("_Cube").name);
	}

	[Fact]
	public void LightProbeTakesTheBrightestRegisteredHit()
	{
		Game.Round(0, () => PlayerPrefs.SetInt("opt_nighttime", 0));
		var probe = Game.Car.GetComponent<LightProbe>();
		var tex = new Texture2D(2, 2);
		tex.SetPixel(0, 0, new Color(0.2f, 0.2f, 0.2f)); tex.SetPixel(1, 0, new Color(0.6f, 0.2f, 0.2f));
		tex.SetPixel(0, 1, new Color(0.2f, 0.2f, 0.6f)); tex.SetPixel(1, 1, new Color(0.6f, 0.2f, 0.6f));
		probe.lightTexture = tex;
		// A very large blend speed lets currentColor reach its target within the three frames. The
		// channels are compared to one decimal place to avoid float noise.
		probe.colorBlendSpeed = 1000;
		for (int i = 0; i < 3; i++) { probe.RegisterHit(new Vector2(0.5f, 0.5f)); probe.RegisterHit(new Vector2(0.75f, 0.25f)); Engine.Frame(); }
		Assert.Equal("0.6 0.2 0.4", probe.currentColor.r.ToString("0.0") + " " + probe.currentColor.g.ToString("0.0") + " " + probe.currentColor.b.ToString("0.0"));
	}

	[Fact]
	public void CleanUpAndIgnoredColliders()
	{
		Game.Round(0);
		// Within two seconds of a pickup, its particle effect clones must be gone.
		Assert.Null(GameObject.Find("carFollow"));
		Game.Car.transform.position = GameObject.Find("bonus_100p").transform.position;
		Engine.Frames(3);
		Assert.NotNull(GameObject.Find("green_particles(Clone)"));
		Game.Seconds(2);
		Assert.Null(GameObject.Find("green_particles(Clone)"));
		Game.Car.transform.position = GameObject.Find("bonus_teleport").transform.position;
		Engine.Frames(3);
		Assert.NotNull(GameObject.Find("teleport_particles(Clone)"));
		Game.Seconds(2);
		Assert.Null(GameObject.Find("teleport_particles(Clone)"));

		Engine.Load("_Title");

		Recorder heard = null;
		Engine.Build(() =>
		{
			var cam = new GameObject("CamCollider");
			cam.transform.position = new Vector3(500, 0, 0);
			cam.AddComponent<SphereCollider>(); cam.AddComponent<Rigidbody>().useGravity = false;
			heard = cam.AddComponent<Recorder>();
			foreach (var name in new[] { "ignored", "touched" })
			{
				var box = new GameObject(name);
				box.transform.position = new Vector3(500, 0, 0);
				box.AddComponent<BoxCollider>();
				// ColliderIgnore on "ignored" keeps it from touching CamCollider, so only
				// "touched" is heard.
				if (name == "ignored") box.AddComponent<ColliderIgnore>();
			}
			var body = new GameObject("body");
			body.transform.position = new Vector3(600, 0, 0);
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>().useGravity = false;
			var setup = body.AddComponent<CarWheelColliderSetup>();
			body.AddComponent<Recorder>();
			foreach (var w in new[] { "FL", "FR", "BL", "BR" })
			{
				var wheel = new GameObject("w_" + w);
				wheel.transform.parent = body.transform;
				wheel.transform.localPosition = Vector3.zero;
				var col = wheel.AddComponent<SphereCollider>();
				// CarWheelColliderSetup's wheel fields are set by name through reflection.
				// GetField without binding flags finds only public instance fields, so w_FL and
				// the others must be public.
				typeof(CarWheelColliderSetup).GetField("w_" + w).SetValue(setup, col);
			}
		});
		Engine.Frames(3);
		Assert.Equal(new[] { "touched" }, heard.heard);
		// The body's own wheel colliders overlap it, yet the body hears nothing, so the setup
		// keeps them from colliding with it.
		Assert.Empty(GameObject.Find("body").GetComponent<Recorder>().heard);
	}
}
