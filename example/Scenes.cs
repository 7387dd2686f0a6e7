// The scenes, built in code from the scripts in src/ with blank placeholder art and the inspector
// values the scripts need. The engine's scene files are not part of this code.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Every script in every scene gets this same skin object as mySkin.
	/// </summary>
	public static readonly GUISkin Skin = new GUISkin { name = "skin" };

	/// <summary>
	/// The parent is set before the position, so x, y and z end up local to the parent: the
	/// Transform.parent setter keeps the world position, and the localPosition assignment after it
	/// overwrites that. Objects given no tag keep Untagged.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}
	static Texture2D Tex(string name) { return new Texture2D(2, 2) { name = name }; }
	static Texture2D[] Texs(string name, int n) { return Enumerable.Range(0, n).Select(i => Tex(name + "_" + i)).ToArray(); }
	static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }
	static AudioClip[] Clips(string name, int n) { return Enumerable.Range(0, n).Select(i => Clip(name + "_" + i)).ToArray(); }
	/// <summary>
	/// Each sound gets its own child object under the parent, so one parent can hold many
	/// AudioSources that differ only by the name of their object.
	/// </summary>
	static AudioSource Sound(string name, Transform parent) { return Obj(name, 0, 0, 0, parent).AddComponent<AudioSource>(); }
	static T Trigger<T>(GameObject go, float radius) where T : Collider
	{
		var c = go.AddComponent<T>();
		c.isTrigger = true;
		// A sphere gets the radius itself, and a box gets sides of twice the radius, so radius 1
		// gives a box of size (2, 2, 2).
		if (c is SphereCollider s) s.radius = radius; else ((BoxCollider)(object)c).size = new Vector3(radius, radius, radius) * 2;
		return c;
	}
	/// <summary>
	/// Makes a one-shot emitter of burst particles that live 0.5 to 1 second. Names starting with
	/// teleport get bonus_particles_teleport and all others get bonus_particles. The object is then
	/// taken out of the scene as a prefab.
	/// </summary>
	static ParticleEmitter Particles(string name, int burst)
	{
		var go = Obj(name);
		var p = go.AddComponent<ParticleEmitter>();
		p.oneShot = true; p.maxEmission = burst; p.minEnergy = 0.5f; p.maxEnergy = 1f;
		if (name.StartsWith("teleport")) go.AddComponent<bonus_particles_teleport>(); else go.AddComponent<bonus_particles>();
		Engine.Prefab(go);
		return p;
	}

	/// <summary>
	/// Only these scene names are accepted by Application.LoadLevel; any other name is logged and
	/// ignored. Builders run while the engine is building, so no script wakes until its builder
	/// returns, and every field set after AddComponent is already in place when Awake runs.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("_Intro", Intro);
		Engine.RegisterScene("_Setup", Setup);
		Engine.RegisterScene("_Demo", () => Obj("demo").AddComponent<demo>().mySkin = Skin);
		Engine.RegisterScene("_Register", () => { var r = Obj("register").AddComponent<register>(); r.mySkin = Skin; r.mainTitle = Tex("mainTitle"); });
		Engine.RegisterScene("_Title", Title);
		Engine.RegisterScene("Level1", Level1);
	}

	/// <summary>
	/// One object carries the intro sound, a 3 second movie texture and PlayIntroMovie, which is
	/// given _Setup as the level to load and a 0.5 second delay.
	/// </summary>
	static void Intro()
	{
		var go = Obj("IntroMovie");
		go.AddComponent<AudioSource>().clip = Clip("intro", 3);
		go.AddComponent<GUITexture>().texture = new MovieTexture { name = "intro_movie", duration = 3 };
		var intro = go.AddComponent<PlayIntroMovie>();
		intro.levelToLoad = "_Setup"; intro.levelLoadDelay = 0.5f;
	}

	static void Setup()
	{
		var go = Obj("GameManager");
		var gm = go.AddComponent<GameManager>();
		go.AddComponent<AudioSource>();
		go.AddComponent<fps>();
		go.AddComponent<audioAdjuster>();
		gm.mySkin = Skin;
		gm.menuSound = Clips("menu", 8);
		gm.Track1 = Clip("track1", 120); gm.Track2 = Clip("track2", 120); gm.Track3 = Clip("track3", 120); gm.Track4 = Clip("track4", 120);
		// audioclip holds the Transform of a separate TitleTrack object that has an AudioSource,
		// not a clip.
		gm.audioclip = Obj("TitleTrack").AddComponent<AudioSource>().transform;
		var gp = Obj("GamepadController").AddComponent<GamepadController>();
		// InputNames and InputIDs are written in the same order, nine entries each: Exit with
		// EXIT, Pause with PAUSE and so on. A new control goes into both at the same position.
		gp.InputNames = new[] { "Exit", "Pause", "Slow Motion", "Toggle Camera", "Brake", "Jump", "Reset", "Mirror", "Nitro" };
		gp.InputIDs = new[] { "EXIT", "PAUSE", "SLOWMO", "TOGGLECAM", "BRAKE", "JUMP", "RESET", "MIRROR", "NITRO" };
		gp.Driving_Input_Back = Tex("Driving_Input_Back"); gp.Spin_Input_Back = Tex("Spin_Input_Back"); gp.Drift_Input_Back = Tex("Drift_Input_Back"); gp.showicon = Tex("gamepad");
		gm.GPC = gp;
	}

	static void Title()
	{
		Obj("versionGUI").AddComponent<versionGUI>();
		Obj("cubeMapList").AddComponent<cubeMapList>().cubeMaps = Enumerable.Range(0, 11).Select(i => new Cubemap { name = "cube_" + i }).ToArray();
		Obj("TitleCar").AddComponent<Renderer>().gameObject.AddComponent<swapCubeMap>();
		var quit = Obj("QuitButton");
		quit.AddComponent<GUITexture>().texture = Tex("quit_normal");
		var states = quit.AddComponent<ButtonStates>();
		// normal is the very texture that the GUITexture shows, so the GUITexture has to be added
		// first for guiTexture to find it.
		states.normal = quit.guiTexture.texture; states.over = Tex("quit_over");
		quit.AddComponent<QuitButtonTwo>();
	}

	static void Level1()
	{
		// The ground is a 400 by 1 by 400 box centred at y -0.5, so its top face is at y 0. It is
		// on layer 16, the one layer that the camera mask and the car light probe mask (1 << 16)
		// select.
		var ground = Obj("Level1", 0, -0.5f, 0);
		ground.layer = 16;
		ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		Obj("spawn", 0, 1, 0, null, "spawn");
		var powerups = Obj("_Powerups");
		// Six powerups at x 40, 50 and so on up to 90, all at y 1 and z 60, as children of
		// _Powerups.
		for (int i = 0; i < 6; i++) Obj("powerup", 40 + 10 * i, 1, 60, powerups.transform, "powerup");
		// Three wp100p bonuses: the one at z 20 sits at x 0, and the ones at z -20 and z 80 sit at
		// x -40.
		foreach (var z in new[] { 20, -20, 80 }) Obj("wp100p", z == 20 ? 0 : -40, 1, z, null, "wp100p").AddComponent<wp_Bonus_100p>();
		Obj("wp500p", -40, 1, 40, null, "wp500p").AddComponent<wp_Bonus_500p>();
		Obj("wp5000p", -40, 1, 60, null, "wp5000p").AddComponent<wp_Bonus_5000p>();
		var bubbles = Obj("_1to21");
		// Twelve wp1to41 bubbles in a line at x -80, from z 0 to z 110 in steps of 10, under a
		// parent named _1to21.
		for (int i = 0; i < 12; i++) Obj("wp1to41", -80, 1, 10 * i, bubbles.transform, "wp1to41").AddComponent<wp_1to41>();
		Trigger<BoxCollider>(Obj("hardarea_1", 80, 1, -40, null, "hardarea"), 1);
		Trigger<BoxCollider>(Obj("Lantern_1", 80, 1, -60), 1);
		Obj("teleportspawner", 120, 1, 0, null, "teleportspawner"); Obj("teleportspawner", 120, 1, 60, null, "teleportspawner");
		var crate = Obj("Crate", 60, 0.5f, -80, Obj("_Obsticles").transform);
		crate.AddComponent<BoxCollider>();
		var mats = crate.AddComponent<swapMatNight>();
		mats.day = new Material { name = "day" }; mats.night = new Material { name = "night" };
		crate.AddComponent<Renderer>();
		crate.AddComponent<ColliderIgnore>();

		var night = Obj("_Night");
		night.AddComponent<nighttimeController>();
		Obj("NightLight", 0, 10, 0, night.transform).AddComponent<Light>();
		Obj("MainLight", 0, 50, 0, null, "MainLight").AddComponent<Light>().gameObject.AddComponent<lightShadowController>();
		Obj("BonusLight", 0, 5, 20).AddComponent<Light>().gameObject.AddComponent<bonusLightController>();
		var dome = Obj("Dome", 0, 0, 0);
		dome.AddComponent<Renderer>(); dome.AddComponent<level1_dome_controller>(); dome.AddComponent<envShadowController>(); dome.AddComponent<swapCubeMap>();
		Obj("FakeShadow").AddComponent<fakeShadowController>();
		Obj("carFollow").AddComponent<carFollow>();
		var spinner = Obj("Spinner", -120, 2, 0);
		spinner.AddComponent<AudioSource>().loop = true;
		var spin = spinner.AddComponent<audioSpinnerSetup>();
		spin.spinner = Clip("spinner", 2); spin.silence = Clip("silence", 2);
		spinner.AddComponent<audio_sfx_checker>();
		spinner.AddComponent<Platform_01>();

		// The camera is tagged MainCamera and placed at (0, 20, -10). Its child CamTemp is also
		// given (0, 20, -10), but that is local to the unrotated camera, so CamTemp starts at
		// world (0, 40, -20).
		var cam = Obj("Main Camera", 0, 20, -10, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<GlowEffect>(); cam.AddComponent<MotionBlur>();
		var follow = cam.AddComponent<SmoothFollow>();
		// Layer 16 only, which is the ground's layer.
		follow.mask = 1 << 16;
		follow.myTemp = Obj("CamTemp", 0, 20, -10, cam.transform).transform;
		// A solid sphere of radius 0.3, not a trigger, on a child of the camera. It is handed to
		// gameTimer together with the SmoothFollow.
		var camCollider = Obj("CamCollider", 0, 0, 0, cam.transform).AddComponent<SphereCollider>();
		camCollider.radius = 0.3f;

		var t = Obj("gameTimer").AddComponent<gameTimer>();
		t.gameObject.AddComponent<AudioSource>();
		t.mySkin = Skin; t.camCollider = camCollider; t.follow = follow;
		t.myCarLightMap = Tex("carLightMap"); t.myCubeMap = new Cubemap { name = "level1_cube" };
		t.audio_countdown_beep = Clip("beep", 0.2f); t.audio_countdown_go = Clip("go", 0.5f); t.audio_slowmo = Clip("slowmo", 2); t.audio_a10sec = Clip("a10sec", 1);
		// Bonus prefabs are bare sphere triggers of radius 1 with no script, so only their names
		// tell them apart.
		t.bonus_100p = Bonus("bonus_100p"); t.bonus_500p = Bonus("bonus_500p"); t.bonus_5000p = Bonus("bonus_5000p");
		t.bonus_1to41 = Bubble();
		t.bon_nitro = Bonus("bon_nitro"); t.bon_teleport = Bonus("bon_teleport"); t.bon_mirror = Bonus("bon_mirror");
		t.bon_superjump = Bonus("bon_superjump"); t.bon_gravity = Bonus("bon_gravity"); t.bon_slider = Bonus("bon_slider");
		t.pause_gui = Tex("pause"); t.teleport = Teleport(); t.teleport_particle = Particles("teleport_particles", 200);
		t.p_Gravity = Tex("p_Gravity"); t.p_Superjump = Tex("p_Superjump"); t.p_Nitro = Tex("p_Nitro"); t.p_Mirror = Tex("p_Mirror"); t.p_Teleport = Tex("p_Teleport"); t.p_Slider = Tex("p_Slider");

		var hud = Obj("HUD").AddComponent<powerup_manager>();
		hud.guiTOPon = Tex("guiTOPon"); hud.guiTrickMaster = Tex("guiTrickMaster"); hud.guiAirSpeed = Tex("guiAirSpeed");
		hud.guiBonusRoundup = Tex("guiBonusRoundup"); hud.guiBubbleBonus = Tex("guiBubbleBonus");
		hud.pSuperspin = Tex("icon_superjump"); hud.pMirror = Tex("icon_mirror"); hud.pNitro = Tex("icon_nitro"); hud.pTeleport = Tex("icon_teleport"); hud.pSlider = Tex("icon_slider");
		hud.pGravity = Texs("icon_gravity", 1); hud.speedo = Texs("speedo", 51); hud.nitro = Texs("nitro", 51);
		hud.audio_pickupGravity = Sound("pickupGravity", hud.transform); hud.audio_pickupNitro = Sound("pickupNitro", hud.transform);
		foreach (var banner in new[] { "superspinout", "trickmaster", "collectedError" }) Obj(banner).AddComponent<GUITexture>().texture = Tex(banner);

		// Registers GUI/countdown_1 to GUI/countdown_4 and GUI/countdown_e_1 to GUI/countdown_e_4
		// so Resources.Load finds them by path. Loading Level1 again registers the same keys and
		// replaces the earlier entries.
		for (int i = 1; i <= 4; i++)
		{
			Resources.Register("GUI/countdown_" + i, Tex("countdown_" + i));
			Resources.Register("GUI/countdown_e_" + i, Tex("countdown_e_" + i));
		}
		// Eleven car prefabs are registered under cars/ plus their name. Each one is built as a
		// prefab, so no car exists in the scene until a script instantiates one.
		foreach (string name in new[] { "Car_Razor", "Car_Buzz", "Car_Flame", "Car_Truck", "Car_Trike", "Car_General", "Car_Hammer", "Car_Zorg", "Car_Striker", "Car_Policecar", "Car_Taxi" })
			Resources.Register("cars/" + name, Car(name));
	}

	static GameObject Bonus(string name)
	{
		var go = Obj(name);
		Trigger<SphereCollider>(go, 1);
		return Engine.Prefab(go);
	}

	/// <summary>
	/// The TextMesh and the spinner script sit on the bubble's root, and its radius 1 sphere
	/// trigger sits on the child sphere_bubble.
	/// </summary>
	static GameObject Bubble()
	{
		var go = Obj("bubble");
		go.AddComponent<TextMesh>();
		go.AddComponent<bonus_1to41_Spinner>();
		Trigger<SphereCollider>(Obj("sphere_bubble", 0, 0, 0, go.transform), 1);
		return Engine.Prefab(go);
	}

	/// <summary>
	/// A 2 by 2 by 2 box trigger with two spinning children, arrows and middle. The caller gets the
	/// prefab's Transform, not its GameObject.
	/// </summary>
	static Transform Teleport()
	{
		var go = Obj("teleport");
		Trigger<BoxCollider>(go, 1);
		Obj("arrows", 0, 0, 0, go.transform).AddComponent<teleport_Spin_Arrows>();
		Obj("middle", 0, 0, 0, go.transform).AddComponent<teleport_Spin_MIddle>();
		return Engine.Prefab(go).transform;
	}

	/// <summary>
	/// Every wheel sits 0.2 below the car's origin at the given x and z and gets the same tuning.
	/// Car changes the trike's single rear wheel afterwards.
	/// </summary>
	static Transform Wheel(Car car, string name, float x, float z, bool skids)
	{
		var go = Obj(name, x, -0.2f, z, car.transform);
		var w = go.AddComponent<Wheel>();
		w.wheelRadius = 0.4f; w.suspensionRange = 0.3f; w.suspensionForce = 150; w.suspensionDamp = 25;
		w.sidewaysFriction = 10; w.sidewaysSlipVelocity = 5; w.sidewaysSlipForce = 100; w.sidewaysSlipFriction = 5; w.sidewaysStiffnessFactor = 0.5f;
		w.forwardFriction = 10; w.forwardSlipVelocity = 5; w.forwardSlipForce = 100; w.forwardSlipFriction = 5; w.forwardStiffnessFactor = 0.5f;
		var graphic = Obj("Graphic", 0, 0, 0, go.transform);
		Obj("CarPartiles_Wheels", 0, 0, 0, graphic.transform).AddComponent<ParticleEmitter>().emit = false;
		// Every call in Car passes true, so each wheel gets a Skid child 0.4 below it with a trail
		// and WheelSkids, stored as both mySkidTrail and mySkidMark.
		if (skids)
		{
			var skid = Obj("Skid", 0, -0.4f, 0, go.transform);
			skid.AddComponent<TrailRenderer>();
			w.mySkidTrail = skid.AddComponent<WheelSkids>();
			w.mySkidMark = skid.transform;
		}
		return go.transform;
	}

	static GameObject Car(string name)
	{
		var go = Obj(name);
		// The body has mass 10 and a 1.6 by 0.6 by 3.2 box raised 0.1. The centre of mass given to
		// Car lies 0.8 below the origin.
		go.AddComponent<Rigidbody>().mass = 10;
		var body = go.AddComponent<BoxCollider>();
		body.size = new Vector3(1.6f, 0.6f, 3.2f); body.center = new Vector3(0, 0.1f, 0);
		go.AddComponent<Renderer>();
		go.AddComponent<carShadowController>();
		go.AddComponent<carSphereCollider>();
		var car = go.AddComponent<Car>();
		var T = go.transform;
		car.frontWheelSteering = true; car.rearWheelDrive = true;
		car.minSteeringAngle = 10; car.maxSteeringAngle = 35;
		car.motorDrag = 1; car.maxAcceleration = 20; car.maxMotorSpeed = 40; car.minTorque = 30; car.maxTorque = 300;
		car.centerOfMass = new Vector3(0, -0.8f, 0);
		car.com_wheelie = Obj("com_wheelie", 0, -0.3f, -1.2f, T).transform;
		// The trike has one rear wheel, Wheel_BL at x 0, and neither Wheel_BR nor its trail, so
		// wheelBR and wheelBR_trail stay unset. That one wheel's suspension force, damping and
		// both frictions are doubled: 150 to 300, 25 to 50 and 10 to 20.
		bool trike = name == "Car_Trike";
		car.wheelFL = Wheel(car, "Wheel_FL", -0.8f, 1.2f, true);
		car.wheelFR = Wheel(car, "Wheel_FR", 0.8f, 1.2f, true);
		car.wheelBL = Wheel(car, "Wheel_BL", trike ? 0 : -0.8f, -1.2f, true);
		if (!trike) car.wheelBR = Wheel(car, "Wheel_BR", 0.8f, -1.2f, true);
		else
		{
			var centre = car.wheelBL.GetComponent<Wheel>();
			centre.suspensionForce *= 2; centre.suspensionDamp *= 2; centre.sidewaysFriction *= 2; centre.forwardFriction *= 2;
		}
		if (name == "Car_Truck")
		{
			// The truck gets a third wheel on the left at z 0, with its own Graphic and emitter.
			// Wheel_Truck_Middle gets Wheel_BL's Graphic through Transform.Find, so the child name
			// Graphic used in Wheel must not change.
			var middle = Obj("Wheel_Middle", -0.8f, -0.2f, 0, T).AddComponent<Wheel_Truck_Middle>();
			middle.wheel_to_match = car.wheelBL.Find("Graphic");
			Obj("CarPartiles_Wheels", 0, 0, 0, Obj("Graphic", 0, 0, 0, middle.transform).transform).AddComponent<ParticleEmitter>().emit = false;
		}
		TrailRenderer Trail(string n) { var tr = Obj(n, 0, -0.6f, 0, T).AddComponent<TrailRenderer>(); return tr; }
		car.wheelFL_trail = Trail("Trail_FL"); car.wheelFR_trail = Trail("Trail_FR"); car.wheelBL_trail = Trail("Trail_BL");
		if (!trike) car.wheelBR_trail = Trail("Trail_BR");
		ParticleEmitter Exhaust(string n) { var p = Obj(n, 0, 0, -1.6f, T).AddComponent<ParticleEmitter>(); p.emit = false; return p; }
		car.exhaust_l = Exhaust("Exhaust_L"); car.exhaust_r = Exhaust("Exhaust_R");
		car.exlight_l = Obj("ExLight_L", -0.3f, 0, -1.7f, T).AddComponent<Light>(); car.exlight_r = Obj("ExLight_R", 0.3f, 0, -1.7f, T).AddComponent<Light>();
		car.nitrolight_l = Obj("NitroLight_L", -0.3f, 0, -1.7f, T); car.nitrolight_r = Obj("NitroLight_R", 0.3f, 0, -1.7f, T);
		car.headlightL = Obj("HeadLight_L", -0.5f, 0, 1.6f, T); car.headlightL.AddComponent<Light>();
		car.headlightR = Obj("HeadLight_R", 0.5f, 0, 1.6f, T); car.headlightR.AddComponent<Light>();
		// Particles makes separate prefabs at the root, not children of the car: 200 particles for
		// teleport and 500 for each colour.
		car.teleport_particle = Particles("teleport_particles", 200); car.pink_particles = Particles("pink_particles", 500);
		car.green_particles = Particles("green_particles", 500); car.yellow_particles = Particles("yellow_particles", 500);
		car.blue_particles = Particles("blue_particles", 500); car.red_particles = Particles("red_particles", 500);
		car.ss_particles = Obj("ss_particles", 0, 0, 0, T).AddComponent<ParticleEmitter>(); car.ss_particles.emit = false;
		car.audio_engine = Sound("audio_engine", T); car.audio_engine.loop = true; car.audio_engine.clip = Clip("engine", 2);
		car.audio_spinout = Sound("audio_spinout", T); car.audio_hangtime = Sound("audio_hangtime", T); car.audio_brakes = Sound("audio_brakes", T);
		car.audio_jump = Sound("audio_jump", T); car.audio_skid = Sound("audio_skid", T); car.audio_bump = Sound("audio_bump", T);
		car.audio_crash = Sound("audio_crash", T); car.audio_bonus = Sound("audio_bonus", T); car.audio_tyre = Sound("audio_tyre", T);
		car.audio_reset = Sound("audio_reset", T); car.audio_wheelie = Sound("audio_wheelie", T); car.audio_speedTick = Sound("audio_speedTick", T);
		car.audio_pickupMirror = Sound("audio_pickupMirror", T);
		// Only these seven get a one-second clip named after their object. audio_jump, audio_skid,
		// audio_bump, audio_crash, audio_bonus and audio_tyre start with no clip, and audio_engine
		// has its looping 2 second clip.
		foreach (var s in new[] { car.audio_spinout, car.audio_hangtime, car.audio_brakes, car.audio_reset, car.audio_wheelie, car.audio_speedTick, car.audio_pickupMirror })
			s.clip = Clip(s.name, 1);
		car.tyreSounds = Clips("tyre", 3); car.crashSoundsBig = Clips("crash_big", 3); car.crashSoundsMed = Clips("crash_med", 3); car.crashSoundsSmall = Clips("crash_small", 3);
		car.teleportAudio = Clip("teleport"); car.bonusGreen = Clip("bonusGreen"); car.bonusYellow = Clip("bonusYellow"); car.bonusPink = Clip("bonusPink");
		car.pickupSuperjump = Clip("pickupSuperjump"); car.pickupGravity = Clip("pickupGravity"); car.pickupMirror = Clip("pickupMirror");
		car.pickupNitro = Clip("pickupNitro"); car.pickupTeleport = Clip("pickupTeleport"); car.pickupSlider = Clip("pickupSlider");
		car.jumpNormal = Clip("jumpNormal"); car.jumpSuper = Clip("jumpSuper"); car.bubbleCollect = Clip("bubbleCollect"); car.bubbleError = Clip("bubbleError");
		var arrow = Obj("Arrow", 0, 2, 0, T);
		arrow.AddComponent<Renderer>();
		arrow.AddComponent<BB_Arrow_Controller>();
		car.arrow = arrow;
		car.camPOV = Obj("camPOV", 0, 1, 0.5f, T).transform;
		car.camTARGET = Obj("camTARGET", 0, 1, 0, T).transform;
		car.camParent = Obj("camParent", 0, 0, 0, T).transform;
		// camParent is turned so its forward is world up and its up is world right, which makes
		// its own x axis point to world +z. camFollow's local (-4, 0, 1.5) therefore lies at (0,
		// 1.5, -4) from the car, behind and above it, and camLook's (8, 0, 0) lies at (0, 0, 8),
		// ahead of it.
		car.camParent.localRotation = Quaternion.LookRotation(Vector3.up, Vector3.right);
		car.camFollow = Obj("camFollow", -4, 0, 1.5f, car.camParent).transform;
		car.camLook = Obj("camLook", 8, 0, 0, car.camParent).transform;
		var probe = go.AddComponent<LightProbe>();
		// The probe's one target part is the car body's own Renderer, and its ray mask is layer
		// 16, the ground's layer.
		probe.probeTransform = T; probe.colorTargetParts = new[] { go.renderer }; probe.rayMask = 1 << 16;
		var mirror = Obj("Mirror", 0, 1, -1, T);
		mirror.AddComponent<Camera>();
		var map = mirror.AddComponent<mapCamera>();
		// The mirror camera sits 1 up and 1 back and is given its own render texture and three
		// textures.
		map.mapRT = new RenderTexture { name = "mirror_rt" }; map.alpha = Tex("mirror_alpha"); map.overlay = Tex("mirror_overlay"); map.back = Tex("mirror_back");
		// The whole car hierarchy leaves the scene list, so none of its scripts wake until an
		// instance is made.
		return Engine.Prefab(go);
	}
}
