/*
 * Drives a player car in Unity. Update reads keyboard or gamepad input for jump, reset, mirror,
 * headlights and brake, scores hang time and super spins while airborne, and sets engine sound and
 * exhaust effects. FixedUpdate samples rigidbody speed and spin, applies wheelie and air-control
 * forces, and turns motor input into motorSpeed, which it pushes into the Wheel scripts. State is
 * shared through static GameManager flags and scores, and through fields such as offGround, myRM
 * and RAM that one loop writes and the other reads. Awake must run first: it caches the transform,
 * rigidbody and wheel scripts and links each wheel back to this car.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Car : MonoBehaviour {

	//Effects
	public ParticleEmitter exhaust_l;
	public ParticleEmitter exhaust_r;
	public Light exlight_l;
	public Light exlight_r;
	public GameObject nitrolight_l;
	public GameObject nitrolight_r;
	public ParticleEmitter teleport_particle;
	public ParticleEmitter pink_particles;
	public ParticleEmitter green_particles;
	public ParticleEmitter yellow_particles;
	public ParticleEmitter blue_particles;
	public ParticleEmitter red_particles;
	public ParticleEmitter ss_particles;
	
	//Audio
    public AudioSource audio_engine;
	public AudioSource audio_spinout;
	public AudioSource audio_hangtime;
	public AudioSource audio_brakes;
	public AudioSource audio_jump;
	public AudioSource audio_skid;
	public AudioSource audio_bump;
	public AudioSource audio_crash;
	public AudioSource audio_bonus;
	public AudioSource audio_tyre;
	public AudioSource audio_reset;
	public AudioSource audio_wheelie;
	public AudioSource audio_speedTick;
	public AudioSource audio_pickupMirror;	
	public AudioClip[] tyreSounds;
	public AudioClip[] crashSoundsBig;
	public AudioClip[] crashSoundsMed;
	public AudioClip[] crashSoundsSmall;	
	public AudioClip teleportAudio;
	public AudioClip bonusGreen;
	public AudioClip bonusYellow;
	public AudioClip bonusPink;
	public AudioClip pickupSuperjump;
	public AudioClip pickupGravity;
	public AudioClip pickupMirror;
	public AudioClip pickupNitro;
	public AudioClip pickupTeleport;
	public AudioClip pickupSlider;
	public AudioClip jumpNormal;
	public AudioClip jumpSuper;
	public AudioClip bubbleCollect;
	public AudioClip bubbleError;

	//Other
	public GameObject headlightL;
	public GameObject headlightR;
	/// <summary>
	/// Lets hang time be scored once per airborne spell; Update sets it back to true on every
	/// grounded frame.
	/// </summary>
	bool canHT = true;
	private int count_1to41;
	/// <summary>
	/// These overlay objects are looked up by scene name in Start and switched on and off by the
	/// show coroutines.
	/// </summary>
	private GameObject superspinout;
	private GameObject trickmaster;
	private GameObject collectedError;
	private GUIText nextBubble;

	public GameObject rev_mirror;
	public GameObject arrow;
	/// <summary>
	/// Transform of the scene object named after GameManager.nextBubble; in game mode 3 the arrow
	/// turns toward it every frame.
	/// </summary>
	private Transform arrowTarget;
	 
	//Camera
	public Transform camPOV;
	public Transform camTARGET;
	public SmoothFollow camMAIN;
	public Transform camLook;
	public Transform camFollow;
	public Transform camParent;	
	public float carViewDistance = 2.5f;
	
	//References
	public Transform wheelFL;
	public Transform wheelFR;
	public Transform wheelBL;
	public Transform wheelBR;
	public TrailRenderer wheelFL_trail;
	public TrailRenderer wheelFR_trail;
	public TrailRenderer wheelBL_trail;
	public TrailRenderer wheelBR_trail;
	
	//Hangtime
	private float flyTime = 0.0f;

	//Wheelie
	private float wheelTime = 0.0f;
	/// <summary>
	/// Seconds both front wheels have been off the ground while a wheelie is held; above 0.5 one
	/// wheelie is counted.
	/// </summary>
	public float wheelieTime = 0.0f;

	//Steering
	public bool frontWheelSteering;
	public bool rearWheelSteering = false;
	public bool frontWheelDrive;
	public bool rearWheelDrive = false;
	/// <summary>
	/// steeringAngle is lerped from maxSteeringAngle at rest to minSteeringAngle at highSpeed;
	/// Start overwrites highSpeed from GameManager.opt_highspeed.
	/// </summary>
	public float minSteeringAngle;
	public float maxSteeringAngle;
	public float highSpeed;
	
	//Motor
	public float motorMass = 1.0f;
	public float motorDrag;
	public float maxAcceleration;
	public float maxMotorSpeed;
	public float minTorque;
	public float maxTorque;
	
	//Misc
	public Vector3 centerOfMass;
	/// <summary>
	/// Base rigidbody mass, captured in Main; FixedUpdate restores it when a wheelie ends.
	/// </summary>
	public float myMass;
	private RaycastHit hit;
	/// <summary>
	/// Recomputed every Update from allWheelsOff and col_onGround, and read by both update loops.
	/// </summary>
	public bool offGround = true;	
	public bool col_onGround = false;
	/// <summary>
	/// Cooldown timestamps compared against Time.fixedTime; each action is allowed only once
	/// fixedTime is past its stamp.
	/// </summary>
	private float nextJump = 0.0f;
	private float nextReset = 0.0f;
	private float nextHardReset = 0.0f;
	private float nextMirror = 0.0f;
	private float nextTeleport = 0.0f;
	private float nextWheelie = 0.0f;
	private float nextHit = 0.0f;

	//SuperSpin
	private float spinner = 0;
	/// <summary>
	/// Cleared by showSuperSpin for its two-second run, so no second super spin can start during
	/// it.
	/// </summary>
	private bool cansuperspin;

	//Trickmaster
	private int old_superspin;
	private int old_hangtime;

	//Scripts
	Wheel scriptWheelFL;
	Wheel scriptWheelFR;
	Wheel scriptWheelBL;
	Wheel scriptWheelBR;
	/// <summary>
	/// True only when checkWheelsOff finds every used wheel reporting wheeloff.
	/// </summary>
	private bool allWheelsOff = false;

	/// <summary>
	/// Motor pipeline: input sets motorTorque and motorAccel, these change motorSpeed, and
	/// motorSpeed is copied to each wheel's speed.
	/// </summary>
	public float steeringInput;
	public float motorInput;
	public float motorTorque;
	public float motorAccel;
	public float motorSpeed;
	public float steeringAngle;
	public gameTimer gTimer;
    public Transform com_wheelie;
	private Transform myT;
    private Rigidbody myR;
	/// <summary>
	/// Linear speed magnitude from FixedUpdate; it gates resets and braking, sizes crash sounds and
	/// narrows steering.
	/// </summary>
	public float myRM;
		
	/// <summary>
	/// Angular speed magnitude from FixedUpdate; super spins and their score use it.
	/// </summary>
	public float RAM;
	
	/// <summary>
	/// Crash sounds played against "evel" objects in the current run; at 3 a two-second quiet
	/// window begins.
	/// </summary>
	private int numHits = 0;
	/// <summary>
	/// Added to the crash speed thresholds: 5 on the ground and 0 in the air, so airborne hits need
	/// less speed to sound big.
	/// </summary>
	private float adjustment;
	/// <summary>
	/// Offset on the engine pitch and volume targets: 2 in the air with throttle held, -0.4 on the
	/// ground with throttle, 0.4 on the ground without.
	/// </summary>
	private float adjustment_engine;
	/// <summary>
	/// Brake volume, taken straight from the current speed.
	/// </summary>
	private float bvol;
	/// <summary>
	/// steeringAngle scaled by 0.011111; for example an angle of 45 gives about 0.5, which the
	/// wheel rotation uses as its sideways component.
	/// </summary>
	private float sA;
	private string colName = "";
	private Transform colTransform;
	private int r;
	/// <summary>
	/// The car's local down direction in world space, refreshed every physics step.
	/// </summary>
	public Vector3 down;
	private int screenWidthHalf;
	private int screenHeight;
	public LayerMask mask;
	
	private bool showingBonus = false;
	
	/// <summary>
	/// Repeats the field defaults and also sets the screen-based offsets and a fixed layer bitmask
	/// value for mask.
	/// </summary>
	public Car() {
		carViewDistance = 2.5f;
		motorMass = 1.0f;
		offGround = true;
		colName = string.Empty;
		screenWidthHalf = Screen.width / 2 - 128;
		screenHeight = Screen.height - 128;
		mask = 196608;
	}
	
	/// <summary>
	/// Caches components and wires the wheels. The back-right wheel is optional. Car choice 4 is
	/// always front-wheel drive with the back-left wheel undriven. Other cars take their drive
	/// flags from rearWheelDrive and frontWheelDrive, and both may be set.
	/// </summary>
	public virtual void Awake() {
		myT = transform;
		myR = rigidbody;
		scriptWheelFL = (Wheel)wheelFL.GetComponent(typeof(Wheel));
		scriptWheelFR = (Wheel)wheelFR.GetComponent(typeof(Wheel));
		scriptWheelBL = (Wheel)wheelBL.GetComponent(typeof(Wheel));
		if (wheelBR) scriptWheelBR = (Wheel)wheelBR.GetComponent(typeof(Wheel));
		scriptWheelFL.car = this;
		scriptWheelFR.car = this;
		scriptWheelBL.car = this;
		if (scriptWheelBR) scriptWheelBR.car = this;
		if (GameManager.car_choice != 4) {
			if (rearWheelDrive) scriptWheelBL.driven = scriptWheelBR.driven = true; 
			if (frontWheelDrive) scriptWheelFL.driven = scriptWheelFR.driven = true;
		}
		else {
			scriptWheelFL.driven = scriptWheelFR.driven = true;
			scriptWheelBL.driven = false;
		}
	}
	
	/// <summary>
	/// Trails start at time 0 so they show nothing until Update grows them in the air. Low quality
	/// turns off the exhaust lights; otherwise they are forced to vertex lighting. collectedError
	/// is hidden, but its GUI texture is enabled so that activating it later shows it. Game mode 3
	/// restarts the bubble chain at the object named "1". The first hard reset is held off for 30
	/// seconds.
	/// </summary>
	public virtual void Start() {
		wheelFL_trail.time = 0;
		wheelFR_trail.time = 0;
		wheelBL_trail.time = 0;
		if (wheelBR_trail) wheelBR_trail.time = 0;
		if (GameManager.opt_quality < 1) {
			exlight_r.enabled = false;
			exlight_l.enabled = false;
		}
		else {
			exlight_r.enabled = true;
			exlight_l.enabled = true;
			exlight_r.light.renderMode = LightRenderMode.ForceVertex;
			exlight_l.light.renderMode = LightRenderMode.ForceVertex;
		}
		if(nitrolight_l) nitrolight_l.active = false;
		if(nitrolight_r) nitrolight_r.active = false;
		superspinout = GameObject.Find("superspinout");
		trickmaster = GameObject.Find("trickmaster");
		collectedError = GameObject.Find("collectedError");
		if (collectedError) {
			collectedError.active = false;
			collectedError.guiTexture.enabled = true;
		}
		if (GameManager.gameModeNum == 3) {
			GameManager.nextBubble = 1;
			arrowTarget = GameObject.Find(GameManager.nextBubble.ToString()).transform;
		}
		highSpeed = GameManager.opt_highspeed;
		cansuperspin = true;
		superspinout.active = false;
		trickmaster.active = false;
		if (GameManager.instance.can_sfx()) audio_engine.Play();
		nextHardReset = Time.fixedTime + 30.0f;
	}
	
	/// <summary>
	/// All input and effects are skipped while paused, but the cam-3 camera update at the end still
	/// runs every frame.
	/// </summary>
	public virtual void Update() {
	    if (GameManager.pausing == false) {
		if (GameManager.gameModeNum == 3) arrow.transform.LookAt(arrowTarget);
		if (GameManager.can_start) {
			checkWheelsOff();
			// Pitch eases toward |motorInput|*1.5+0.5+adjustment_engine; with full throttle on the
			// ground the target is 1.5+0.5-0.4=1.6, and the result stays clamped to 0.2–1.95.
			audio_engine.pitch = Mathf.Clamp(Mathf.Lerp(audio_engine.pitch, Mathf.Abs(motorInput) * 1.5f + 0.5f + adjustment_engine, Time.deltaTime * 3), 0.2f, 1.95f);
			audio_engine.volume = Mathf.Lerp(audio_engine.volume, Mathf.Clamp(Mathf.Abs(motorInput) + adjustment_engine, 0.2f, 0.75f), Time.deltaTime * 2);
			// Both flags are cleared every frame, then at most one is set from the sign of the
			// vertical input.
			GameManager.buttonAcc = false;
			GameManager.buttonDec = false;
			if (Input.GetAxis("Vertical") > 0 || (GameManager.opt_gamepad && GamepadController.inputAccel > 0)) GameManager.buttonAcc = true; else if (Input.GetAxis("Vertical") < 0 || (GameManager.opt_gamepad && GamepadController.inputAccel < 0)) GameManager.buttonDec = true;
			if (GameManager.opt_gamepad && GamepadController.StateButton("JUMP") || Input.GetButton("jump")) {
				// A jump needs GameManager.jumping false, brake released, the one-second cooldown
				// passed and the car grounded. Car choice 8 gets stronger impulses: 60 against 30
				// normally, 105 against 75 with superjump.
				if (!GameManager.jumping && !Input.GetButton("brake") && !(Time.fixedTime <= nextJump) && !offGround) {
					col_onGround = false;
					if (!GameManager.superjumpEnabled) {
						audio_jump.clip = jumpNormal;
						if (GameManager.car_choice == 8) myR.AddForce(new Vector3(0, 60f, 0), ForceMode.Impulse); else myR.AddForce(new Vector3(0, 30f, 0), ForceMode.Impulse);
					}
					else {
						audio_jump.clip = jumpSuper;
						if (GameManager.car_choice == 8) myR.AddForce(new Vector3(0, 105f, 0), ForceMode.Impulse); else myR.AddForce(new Vector3(0, 75f, 0), ForceMode.Impulse);
					}
					nextJump = Time.fixedTime + 1.0f;
					if (GameManager.instance.can_sfx()) audio_jump.Play();
					GameManager.jumping = true;
				}
			}
			// Ctrl plus reset respawns through gTimer with a 30-second cooldown; plain reset is
			// only checked when Ctrl is not held.
			if ((Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) && Input.GetButtonDown("reset")) {
				if (!(Time.fixedTime <= nextHardReset)) {
					gTimer.reSpawnCar();
					if (GameManager.instance.can_sfx()) audio_reset.Play();
					nextHardReset = Time.fixedTime + 30.0f;
				}
			}
			else if (GameManager.opt_gamepad && GamepadController.StateButton("RESET") || Input.GetButtonDown("reset")) {
				if (GameManager.resetting == false) {
					if (!(Time.fixedTime <= nextReset)) {
						// A plain reset is allowed on the ground or when speed is under 2. It
						// lifts the car 0.65 up and 0.5 along world Z, then zeroes roll and pitch
						// in turn and keeps the heading.
						if ((!offGround) || (myRM < 2)) {
							myT.position = myT.position + new Vector3(0, 0.65f, 0.5f);
							Vector3 angles = myT.eulerAngles;
							angles.z = 0;
							myT.eulerAngles = angles;
							angles = myT.eulerAngles;
							angles.x = 0;
							myT.eulerAngles = angles;
							nextReset = Time.fixedTime + 1.0f;
							if (GameManager.instance.can_sfx()) audio_reset.Play();
							GameManager.resetting = true;
						}
					}
				}
			}
			if (GameManager.opt_gamepad && GamepadController.StateButton("MIRROR") || Input.GetButtonDown("mirror")) {
				// Mirroring needs the mirror pickup and a one-second cooldown; it turns the car
				// 180 degrees in yaw and negates its pitch.
				if (GameManager.mirroring == false) {
					if (GameManager.mirrorEnabled) {
						if (!(Time.fixedTime <= nextMirror)) {
							Vector3 angles = myT.eulerAngles;
							angles.y = myT.eulerAngles.y + 180;
							myT.eulerAngles = angles;
							angles = myT.eulerAngles;
							angles.x = -myT.eulerAngles.x;
							myT.eulerAngles = angles;
							nextMirror = Time.fixedTime + 1.0f;
							GameManager.mirroring = true;
							if (GameManager.instance.can_sfx()) audio_pickupMirror.Play();
						}
					}
				}
			}
			// Headlights toggle only when the nighttime option is nonzero, and each light is
			// checked separately.
			if (GameManager.opt_nighttime != 0 && Input.GetButtonDown("Headlights")) {
				if(headlightL) if (headlightL.active) headlightL.SetActiveRecursively(false); else headlightL.SetActiveRecursively(true);
				if(headlightR) if (headlightR.active) headlightR.SetActiveRecursively(false); else headlightR.SetActiveRecursively(true);
			}
			if (offGround) {
				if (GameManager.buttonAcc || GameManager.buttonDec) adjustment_engine = 2.0f; else adjustment_engine = 0;
				// Airborne work: air time builds toward a hang time worth 2500 points, and the
				// nitro lights stay off.
				flyTime += Time.deltaTime;
				//Hangtime
				if (flyTime > 2.9f) {
					if(canHT) {
						GameManager.hangTime = GameManager.hangTime + 1;
						GameManager.genScore += 2500;
						if (GameManager.instance.can_sfx()) audio_hangtime.Play();		
						canHT = false;
					}
				}
				// Each frame above 3.5 adds round(RAM*0.5) points, so RAM 6 gives 3 per frame.
				// Dropping below the limit, or being blocked by cansuperspin, zeroes spinner.
				if (RAM > 3.5f && cansuperspin) {
					GameManager.genScore += Mathf.Round(RAM * 0.5f);
					spinner += Time.deltaTime;
					if (spinner > 0.8f) {
						if (cansuperspin) StartCoroutine_Auto(showSuperSpin());
					}
				} else spinner = 0;
				if(nitrolight_l) nitrolight_l.active = false;
				if(nitrolight_r) nitrolight_r.active = false;
			}			
			if (!offGround) {
				if (GameManager.buttonAcc || GameManager.buttonDec) adjustment_engine = -0.4f; else adjustment_engine = 0.4f;
				if (GameManager.opt_gamepad && GamepadController.StateButton("BRAKE") || Input.GetButton("brake")) {
					// Braking works only while some wheel touches. Above speed 10 all wheels skid
					// and, at normal time scale, a force of velocity*10 plus a yaw push from
					// horizontal input is applied. Below speed 1 skidding stops. Between the two,
					// the last skid state stays.
					if (!allWheelsOff) {
						bvol = myRM;
						if (myRM > 10.0f) {
							scriptWheelBL.skidWheel(true);
							if (scriptWheelBR) scriptWheelBR.skidWheel(true);
							scriptWheelFL.skidWheel(true);
							scriptWheelFR.skidWheel(true);
							if (Time.timeScale == 1f) {
								myR.AddForce(myR.velocity * 10.0f);
								myR.AddTorque(Vector3.up * Input.GetAxisRaw("Horizontal"), ForceMode.VelocityChange);
							}
						}
						else if (myRM < 1.0f) {
							scriptWheelBL.skidWheel(false);
							if (scriptWheelBR) scriptWheelBR.skidWheel(false);
							scriptWheelFL.skidWheel(false);
							scriptWheelFR.skidWheel(false);
						}
						motorSpeed = 0;
						audio_brakes.volume = bvol;
						// The brake sound starts above speed 1 if it is not already playing, and
						// stops with volume 0 below speed 1.
						if ((!audio_brakes.isPlaying) && (bvol > 1)) { 
							if (GameManager.instance.can_sfx()) audio_brakes.Play(); 
						} else if (bvol < 1) { 
							audio_brakes.Stop(); 
							audio_brakes.volume = 0; 
						}
					}
				} else if (audio_brakes.isPlaying) {
					audio_brakes.Stop(); 
					scriptWheelBL.skidWheel(false);
					if (scriptWheelBR) scriptWheelBR.skidWheel(false);
					scriptWheelFL.skidWheel(false);
					scriptWheelFR.skidWheel(false);
				}
				flyTime = 0;
				canHT = true;
				// Nitro lights show on the ground only while GameManager.nitro exceeds 1.
				if (GameManager.nitro > 1) {
					if(nitrolight_l) nitrolight_l.active = true;
					if(nitrolight_r) nitrolight_r.active = true;
				} else {
					if(nitrolight_l) nitrolight_l.active = false;
					if(nitrolight_r) nitrolight_r.active = false;
				}
			}
			//Exhaust particles
			if (GameManager.buttonAcc) {
				// The exhaust lights follow torque only when both light objects are active; torque
				// 3 gives intensity 2 and range 3.
				if (exlight_l.gameObject.active && exlight_r.gameObject.active) {
					exlight_l.intensity = exlight_r.intensity = motorTorque / 1.5f;
					exlight_l.range = exlight_r.range = motorTorque;
				}
				exhaust_l.emit = exhaust_r.emit = true;
			}
			else {
				exhaust_l.emit = exhaust_r.emit = false;
				if (exlight_l.gameObject.active && exlight_r.gameObject.active) {
					exlight_l.intensity = exlight_r.intensity = 0;
					exlight_l.range = exlight_r.range = 0;
				}
			}
			//Trickmaster
			if (GameManager.gameModeNum == 4) {
				// Game mode 4 shows the trickmaster banner on any frame in which hangTime grew
				// since the previous frame.
				if (old_hangtime < GameManager.hangTime) StartCoroutine_Auto(showTrickmaster());
				old_superspin = GameManager.superSpin;
				old_hangtime = GameManager.hangTime;
			}
			//onGround
			if (allWheelsOff) {
				if (myRM > 1.0f) col_onGround = false; else col_onGround = true;
			} else col_onGround = true;
			if ((allWheelsOff) && (!col_onGround)) {
				offGround = true;
				wheelTime = 0;
				wheelieTime = 0;
				// Trails grow toward 0.3 seconds in the air and shrink back to 0 on the ground,
				// both at rate 2*deltaTime.
				if (wheelBR_trail) wheelBR_trail.time = Mathf.Lerp(wheelBR_trail.time, 0.3f, Time.deltaTime * 2);
				wheelBL_trail.time = Mathf.Lerp(wheelBL_trail.time, 0.3f, Time.deltaTime * 2);
				wheelFR_trail.time = Mathf.Lerp(wheelFR_trail.time, 0.3f, Time.deltaTime * 2);
				wheelFL_trail.time = Mathf.Lerp(wheelFL_trail.time, 0.3f, Time.deltaTime * 2);
				if (GameManager.gameModeNum == 1) { // Speed trial
					// In a speed trial each airborne frame above speedoRPM 10 subtracts speedoRPM
					// from speedScore; a score of 50 at 80 RPM becomes -30, and the next frame
					// sets it to 0.
					if (GameManager.speedoRPM > 10) {
						if (GameManager.speedScore > 0) {
							GameManager.speedScore = (int)(GameManager.speedScore - GameManager.speedoRPM);
							if ((!audio_speedTick.isPlaying) && (GameManager.instance.can_sfx()))
								audio_speedTick.Play();
						} else GameManager.speedScore = 0;
					}
				}
			}
			else {
				offGround = false;
				if (wheelBR_trail) wheelBR_trail.time = Mathf.Lerp(wheelBR_trail.time, 0, Time.deltaTime * 2);
				wheelBL_trail.time = Mathf.Lerp(wheelBL_trail.time, 0, Time.deltaTime * 2);
				wheelFR_trail.time = Mathf.Lerp(wheelFR_trail.time, 0, Time.deltaTime * 2);
				wheelFL_trail.time = Mathf.Lerp(wheelFL_trail.time, 0, Time.deltaTime * 2);
			}
		}
	    }
		// Camera mode 3 is driven from Update, while modes below 3 are driven from FixedUpdate.
		if ((camMAIN) && (camMAIN.cam == 3)) camMAIN.doLateUpdate();
	}
	
	/// <summary>
	/// Car choice 4 has no back-right wheel, so only three wheels are checked; all others need all
	/// four off.
	/// </summary>
	public virtual void checkWheelsOff() {
		if (GameManager.car_choice == 4)
			allWheelsOff = scriptWheelFL.wheeloff && scriptWheelFR.wheeloff && scriptWheelBL.wheeloff; else
			allWheelsOff = scriptWheelFL.wheeloff && scriptWheelFR.wheeloff && scriptWheelBL.wheeloff && scriptWheelBR.wheeloff;
	}
	
	/// <summary>
	/// Paused means the rigidbody sleeps. Input forces apply only when can_start is set, but the
	/// motor math below runs on every unpaused step.
	/// </summary>
	public virtual void FixedUpdate() {
		if (GameManager.pausing) myR.Sleep(); else { // only while playing
			if (myR.IsSleeping()) myR.WakeUp();
			if (GameManager.can_start) {
					if (myR.IsSleeping()) myR.WakeUp();
					myRM = myR.velocity.magnitude;
					RAM = myR.angularVelocity.magnitude;
					down = myT.TransformDirection(Vector3.down);
					if (!offGround) {
						// Wheelies are possible only until 99 have been counted. They need
						// Shift+Up, no brake sound, the cooldown passed, and pitch above 280 or
						// below 90 degrees.
						if (GameManager.Wheelie < 99) {
							if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
								&& Input.GetKey(KeyCode.UpArrow)
								&& !audio_brakes.isPlaying && !(Time.fixedTime <= nextWheelie)
								&& ((myT.eulerAngles.x > 280) || (myT.eulerAngles.x < 90))) {
								// Center of mass eases toward com_wheelie and mass toward
								// myMass+6; this tips the nose up until the front wheels lift.
								myR.centerOfMass = Vector3.Lerp(myR.centerOfMass, com_wheelie.localPosition, Time.deltaTime * 2);		
								myR.mass = Mathf.Lerp(myR.mass, myMass + 6, Time.deltaTime * 2);
								//Gets the number of times wheelie has been done. 
								if (scriptWheelFL.wheeloff && scriptWheelFR.wheeloff) {
									wheelieTime += Time.deltaTime;
									if (wheelieTime > 0.5f) {
										GameManager.Wheelie += 1;
										wheelieTime = 0;
										nextWheelie = Time.fixedTime + 2.0f;
									}
								} else wheelieTime = 0;
							}
							else {
								// Without wheelie input the configured center of mass and base
								// mass are restored right away.
								if (myR.centerOfMass != centerOfMass) myR.centerOfMass = centerOfMass;
								if (myR.mass != myMass) myR.mass = myMass;
								wheelieTime = 0;
							}
						}
					}
					// Air control. Gamepad spin axes add velocity-change torque scaled by
					// deltaTime*10. Drift and arrow keys push the car: forward 40, or 60 with
					// slider, and sideways 50, or 100 with slider. Sideways uses the car's right
					// in camera mode 2 and the main camera's right otherwise.
					if (offGround) {
						if (GameManager.opt_gamepad) { 
							myR.AddRelativeTorque(Vector3.right * GamepadController.inputSpin.y * Time.deltaTime * 10.0f, ForceMode.VelocityChange);
							myR.AddRelativeTorque(Vector3.forward * -GamepadController.inputSpin.x * Time.deltaTime * 10.0f, ForceMode.VelocityChange);
							if (GameManager.sliderEnabled) {
								myR.AddForce(myT.forward * 60.0f * GamepadController.inputDrift.y);
								if (camMAIN.cam == 2) myR.AddForce(myT.right * 100f * GamepadController.inputDrift.x); 
								else myR.AddForce(Camera.main.transform.right * 100.0f * GamepadController.inputDrift.x);
							} else {
								myR.AddForce(myT.forward * 40.0f * GamepadController.inputDrift.y);
								if (camMAIN.cam == 2) myR.AddForce(myT.right * 50.0f * GamepadController.inputDrift.x); 
								else myR.AddForce(Camera.main.transform.right * 50.0f * GamepadController.inputDrift.x);
							}
						}
						else 
						if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
							if (Input.GetKey(KeyCode.UpArrow))    myR.AddRelativeTorque(Vector3.right * 25.0f);
							if (Input.GetKey(KeyCode.DownArrow))  myR.AddRelativeTorque(Vector3.left * 25.0f);
							if (Input.GetKey(KeyCode.LeftArrow))  {
								myR.AddRelativeTorque(Vector3.forward * 10.0f);
								myR.AddRelativeTorque(Vector3.down * 25.0f);
							}
							if (Input.GetKey(KeyCode.RightArrow)) { 
								myR.AddRelativeTorque(Vector3.back * 10.0f);
								myR.AddRelativeTorque(Vector3.up * 25.0f);
							}
						}
						else  {
							if (Input.GetKey(KeyCode.UpArrow)) 
								if (GameManager.sliderEnabled) myR.AddForce(myT.forward * 60.0f); else myR.AddForce(myT.forward * 40.0f);
							if (Input.GetKey(KeyCode.DownArrow)) 
								if (GameManager.sliderEnabled) myR.AddForce(myT.forward * -60.0f); else myR.AddForce(myT.forward * -40.0f);
							if (Input.GetKey(KeyCode.LeftArrow))
								if (camMAIN.cam == 2) {
									if (GameManager.sliderEnabled) myR.AddForce(myT.right * -100.0f); else myR.AddForce(myT.right * -50.0f);
								} else {
									if (GameManager.sliderEnabled) myR.AddForce(Camera.main.transform.right * -100.0f); else myR.AddForce(Camera.main.transform.right * -50.0f);
								}
							if (Input.GetKey(KeyCode.RightArrow))
								if (camMAIN.cam == 2) {
									if (GameManager.sliderEnabled) myR.AddForce(myT.right * 100.0f); else myR.AddForce(myT.right * 50.0f);
								} else {
									if (GameManager.sliderEnabled) myR.AddForce(Camera.main.transform.right * 100.0f); else myR.AddForce(Camera.main.transform.right * 50.0f);
								}
						}
					}
					if (GameManager.opt_gamepad) motorInput = GamepadController.inputAccel; else motorInput = Input.GetAxis("Vertical");
					// Steering eases toward input at rate (opt_sensitivity+0.3)*deltaTime and
					// returns toward 0 at opt_gravity*deltaTime.
					if ((GameManager.opt_gamepad) && (GamepadController.inputSteer != 0)) steeringInput = Mathf.Lerp(steeringInput, GamepadController.inputSteer, (GameManager.opt_sensitivity + 0.3f) * Time.deltaTime);
					else if (Input.GetButton("Horizontal") || Input.GetAxisRaw("Horizontal") != 0) steeringInput = Mathf.Lerp(steeringInput, Input.GetAxisRaw("Horizontal"), (GameManager.opt_sensitivity + 0.3f) * Time.deltaTime);
					else steeringInput = Mathf.Lerp(steeringInput, 0, GameManager.opt_gravity * Time.deltaTime);
			}	else myR.Sleep();

				// sA is built before steeringAngle is recomputed below, so it uses the previous
				// step's angle.
				sA = steeringAngle * 0.011111f;

				// Steering
					wheelFL.localRotation = wheelFR.localRotation = Quaternion.LookRotation(new Vector3(steeringInput * sA, 0, 1 + -1 * Mathf.Abs(steeringInput * sA)));

				// Torque
					motorTorque = Mathf.Clamp(Mathf.Lerp(maxTorque * 0.033333f, minTorque * 0.033333f, motorSpeed / maxMotorSpeed) * Mathf.Abs(motorInput), 1.0f, 1000.0f);

				// Acceleration/Speed
					motorAccel = Mathf.Lerp(maxAcceleration, 0.0f, motorSpeed / maxMotorSpeed);

				// Steering Angle
					steeringAngle = Mathf.Lerp(maxSteeringAngle, minSteeringAngle, myRM / highSpeed);

				// Brake zeroes motorSpeed, input integrates accel/motorMass*deltaTime, and no
				// input decays it at 5*deltaTime.
				if (GameManager.opt_gamepad && GamepadController.StateButton("BRAKE") || Input.GetButton("brake")) 
					motorSpeed = 0; else if (motorInput != 0) motorSpeed += motorInput * motorAccel / motorMass * Time.deltaTime;
					else motorSpeed = Mathf.Lerp(motorSpeed, 0, Time.deltaTime * 5);
				// Car choice 4 feeds three wheels; other cars feed all four.
				if (GameManager.car_choice == 4) scriptWheelFL.speed = scriptWheelFR.speed = scriptWheelBL.speed = motorSpeed;
				else scriptWheelFL.speed = scriptWheelFR.speed = scriptWheelBL.speed = scriptWheelBR.speed = motorSpeed;

				// Drag
					motorSpeed += -motorSpeed * motorDrag / motorTorque * Time.deltaTime;

			if ((camMAIN) && (camMAIN.cam < 3)) camMAIN.doLateUpdate();
		}
	}
	
	/// <summary>
	/// The push is divided by the current torque; a force of 10 at torque 5 adds 2 to motorSpeed.
	/// </summary>
	public virtual void AddForceOnMotor(float force) {
		motorSpeed += force / motorTorque;
	}
	
	/// <summary>
	/// Runs only if the error overlay is hidden, showing it with red particles for two seconds.
	/// </summary>
	public virtual IEnumerator showCollectedError() {
		if (collectedError) {
			if(!collectedError.active) {
				collectedError.active = true;
				Instantiate(red_particles, myT.position, myT.rotation);
				yield return new WaitForSeconds(2);
				collectedError.active = false;
			}
		}
	}
	
	/// <summary>
	/// Shows the trickmaster overlay for one second unless it is already showing.
	/// </summary>
	public virtual IEnumerator showTrickmaster() {
		if (trickmaster) {
			if (!trickmaster.active) {
				trickmaster.active = true;
				yield return new WaitForSeconds(1);
				trickmaster.active = false;
			}
		}
	}
	
	/// <summary>
	/// Two-second sequence: particles for 0.5 s, banner for 1 s, then 1 s more before another super
	/// spin may start. Each run adds 250 points and one superSpin, and game mode 4 shows the
	/// trickmaster banner instead.
	/// </summary>
	public virtual IEnumerator showSuperSpin() {
		if (!superspinout.active) {
			ss_particles.emit = true;
			if (GameManager.gameModeNum == 4) trickmaster.active = true; else superspinout.active = true;
			cansuperspin = false;
			GameManager.superSpin = GameManager.superSpin + 1;
			GameManager.genScore += 250;
			if (!audio_spinout.isPlaying) audio_spinout.Play();
			yield return new WaitForSeconds(0.5f);
			ss_particles.emit = false;
			yield return new WaitForSeconds(0.5f);
			if (GameManager.gameModeNum == 4) trickmaster.active = false; else superspinout.active = false;
			yield return new WaitForSeconds(1);
			cansuperspin = true;
		}
	}
	
    /// <summary>
    /// Runs as a coroutine. GameManager.last_trig stops repeated handling of a trigger with the
    /// same name until it is cleared 0.5 seconds later. Names are matched by substring, in the
    /// order written.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider collision) {
		colName = collision.collider.name;
		if (GameManager.last_trig != colName) {
			GameManager.last_trig = colName;
			// Bubble
			if (colName.IndexOf("sphere_bubble") > -1) { 
				// Bubbles must be taken in order by their root object's number; a wrong one shows
				// the error overlay and stays in place.
				if (collision.transform.root.name != GameManager.nextBubble.ToString()) {
					StartCoroutine_Auto(showCollectedError());
					if (GameManager.instance.can_sfx()) audio_bonus.PlayOneShot(bubbleError);
				} else {
					GameManager.nextBubble = GameManager.nextBubble + 1;
					// The arrow is retargeted only while nextBubble is below 12.
					if (GameManager.nextBubble < 12) arrowTarget = GameObject.Find(GameManager.nextBubble.ToString()).transform;
					Instantiate(teleport_particle, collision.transform.position, Quaternion.identity);
					Destroy(collision.transform.root.gameObject);	
					GameManager.bubbleCount = GameManager.bubbleCount + 1;
					if (GameManager.instance.can_sfx()) audio_bonus.PlayOneShot(bubbleCollect);
				}
			}
			else if (colName.IndexOf("Lant") > -1) {
				Instantiate(yellow_particles, myT.position, myT.rotation);
				GameManager.genScore += 5000;
				GameManager.bon5000 = GameManager.bon5000 + 1;
				Destroy(collision.collider.gameObject);	
			}
			else if (colName.IndexOf("hardarea") > -1) {
				Instantiate(green_particles, myT.position, myT.rotation);
				GameManager.genScore += 20000;
				GameManager.hardtoreach_num = GameManager.hardtoreach_num + 1;
				GameManager.hardtoreach = true;
				Destroy(collision.collider.gameObject);	
			}
			else {
				//TELEPORT
				if ((colName.IndexOf("myTeleport") > -1) && (GameManager.teleportEnabled) && (!(nextTeleport >= Time.fixedTime))) {
					string[] temp_teleport = colName.Split(new char[]{"_"[0]});
					int ra = int.Parse(temp_teleport[1]);
					while (ra == int.Parse(temp_teleport[1])) ra = UnityEngine.Random.Range(0, GameManager.numTeleports);
					Transform destination = GameObject.Find("myTeleport_" + ra).transform;
					nextTeleport = Time.fixedTime + 5.0f;
					myR.velocity = myR.velocity * 0.1f;
					myT.position = destination.position;
					myT.rotation = destination.rotation;
					if (GameManager.instance.can_sfx()) audio_engine.PlayOneShot(teleportAudio);
					yield break;
				}
				if (colName.IndexOf("bonus") > -1) {
					// Each bonus size gives its score, raises its counter and lowers num_bonuses.
					if (colName.IndexOf("100p") > -1) {
						Instantiate(green_particles, myT.position, myT.rotation);
						GameManager.genScore += 100;
						GameManager.bon100 = GameManager.bon100 + 1;
						GameManager.num_bonuses = GameManager.num_bonuses - 1;
						if (GameManager.instance.can_sfx()) { audio_bonus.clip = bonusGreen; audio_bonus.Play(); }
					}
					else
						if (colName.IndexOf("500p") > -1) {
							Instantiate(yellow_particles, myT.position, myT.rotation);
							GameManager.genScore += 500;
							GameManager.bon500 = GameManager.bon500 + 1;
							GameManager.num_bonuses = GameManager.num_bonuses - 1;
							if (GameManager.instance.can_sfx()) { audio_bonus.clip = bonusYellow; audio_bonus.Play(); }
						}
						else 
							if (colName.IndexOf("5000p") > -1) {
								Instantiate(pink_particles, myT.position, myT.rotation);
								GameManager.genScore += 5000;
								GameManager.bon5000 = GameManager.bon5000 + 1;
								GameManager.num_bonuses = GameManager.num_bonuses - 1;
								if (GameManager.instance.can_sfx()) { audio_bonus.clip = bonusPink; audio_bonus.Play(); }
							} else
				
				//NITRO
				if (colName.IndexOf("nitro") > -1) {
					Instantiate(blue_particles, myT.position, myT.rotation);
					GameManager.genScore += 2500;
					GameManager.nitroEnabled = true;
					GameManager.nitroTime = 50;
					if (GameManager.firstNitro) GameManager.showNitro = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupNitro;
						audio_bonus.Play();
					}
				} else
				
				//TELEPORT
				if (colName.IndexOf("teleport") > -1) {
					Instantiate(teleport_particle, myT.position, myT.rotation);
					GameManager.genScore += 2500;
					GameManager.teleportEnabled = true;
					gTimer.spawnTeleports();
					if (GameManager.firstTeleport) GameManager.showTeleport = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupTeleport;
						audio_bonus.Play();
					}
				} else
				
				//MIRROR
				if (colName.IndexOf("mirror") > -1) {
					Instantiate(red_particles, myT.position, myT.rotation);
					GameManager.genScore += 2500;
					GameManager.mirrorEnabled = true;
					if (GameManager.firstMirror) GameManager.showMirror = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupMirror;
						audio_bonus.Play();
					}
				} else
				
				//SUPERJUMP
				if (colName.IndexOf("jump") > -1) {
					Instantiate(yellow_particles, myT.position, myT.rotation);
					GameManager.genScore += 2500;
					GameManager.superjumpEnabled = true;
					if (GameManager.firstSuperjump) GameManager.showSuperjump = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupSuperjump;
						audio_bonus.Play();
					}
				} else
				
				//GRAVITY
				if (colName.IndexOf("gravity") > -1) {
					Instantiate(pink_particles, myT.position, myT.rotation);
					GameManager.genScore += 2500;
					GameManager.gravityEnabled = true;
					// Adds 3 upward to world gravity, which weakens the downward pull; each
					// gravity pickup adds another 3.
					Physics.gravity = Physics.gravity + new Vector3(0, 3, 0);
					if (GameManager.firstGravity) GameManager.showGravity = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupGravity;
						audio_bonus.Play();
					}
				} else
				
				//SLIDER
				if (colName.IndexOf("slider") > -1) {
					Instantiate(blue_particles, myT.position, myT.rotation);
					// Slider pickups tint all wheel trails a translucent cyan.
					if (wheelBR_trail) wheelBR_trail.renderer.material.SetColor("_TintColor", new Color(0, 0.7f, 1.0f, 0.3f));
					wheelBL_trail.renderer.material.SetColor("_TintColor", new Color(0, 0.7f, 1.0f, 0.3f));
					wheelFL_trail.renderer.material.SetColor("_TintColor", new Color(0, 0.7f, 1.0f, 0.3f));
					wheelFR_trail.renderer.material.SetColor("_TintColor", new Color(0, 0.7f, 1.0f, 0.3f));
					GameManager.genScore += 2500;
					GameManager.sliderEnabled = true;
					if (GameManager.firstSlider) GameManager.showSlider = true;
					if (GameManager.instance.can_sfx()) {
						audio_bonus.clip = pickupSlider;
						audio_bonus.Play();
					}
				}
				}
			}
		}
			
        // After handling, the trigger object is destroyed unless its name contains one of these
        // substrings; objects with them stay in the scene.
        if ((colName.IndexOf("Ballre") == -1) && (colName.IndexOf("padd") == -1) && (colName.IndexOf("tunnel_t") == -1)
		&& (colName.IndexOf("myTele") == -1) && (colName.IndexOf("Lever") == -1) && (colName.IndexOf("bubble") == -1) && (colName.IndexOf("pnch") == -1) && (colName.IndexOf("peg") == -1) && (colName.IndexOf("camera") == -1)) 
			Destroy(collision.gameObject);
		yield return new WaitForSeconds(0.5f);
		GameManager.last_trig = string.Empty;
	}
	
    /// <summary>
    /// Hits on objects whose root name contains "evel" pick a crash size by speed, with limits of
    /// 20, 12 and 2 plus adjustment. On the ground a speed of 18 exceeds 17 and plays a medium
    /// crash. The else branch starts or extends a two-second window and resets the hit count. Any
    /// other hit plays a small crash.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) {
		colTransform = collision.transform;
		if (colTransform.root.name.IndexOf("evel") > -1) { 
			if ((!(Time.fixedTime <= nextHit)) && (numHits < 3)) {
				if (GameManager.instance.can_sfx()) {
					adjustment = 5;
					if (offGround)
						adjustment = 0; 
					if (myRM > 20.0f + adjustment)
						playCrash("big");
					else if (myRM > 12.0f + adjustment)	playCrash("med"); else if (myRM > 2.0f + adjustment) playCrash("sma");
					numHits += 1;
				}
			} else { 
				nextHit = Time.fixedTime + 2.0f;
				numHits = 0;
			}
		} else if (GameManager.instance.can_sfx()) playCrash("sma");
    }
	
	/// <summary>
	/// Clearing col_onGround here lasts only until Update next recomputes it.
	/// </summary>
	public virtual void OnCollisionExit(Collision collision) {
		if (collision.transform.name.IndexOf("evel") > -1) col_onGround  = false;
	}
	
	/// <summary>
	/// Plays a random tyre clip at pitch 0.7–1.3, but only if none is already playing.
	/// </summary>
	public virtual void playTyreSound() {
		if (GameManager.instance.can_sfx()) {
			if (!audio_tyre.isPlaying) {
				if (tyreSounds.Length > 0) {
					int index = UnityEngine.Random.Range(0, tyreSounds.Length);
					audio_tyre.clip = tyreSounds[index];
					audio_tyre.pitch = 1.0f + UnityEngine.Random.Range(-0.3f, 0.3f);
					audio_tyre.Play();
				}
			}
		}
	}
	
	public virtual void playWheelie() {
		if (GameManager.instance.can_sfx()) if (!audio_wheelie.isPlaying) audio_wheelie.Play();
	}
	
	/// <summary>
	/// Picks a random clip from the bank for the given size; an unknown size uses the first small
	/// clip. Pitch varies from 0.7 to 1.3.
	/// </summary>
	public virtual void playCrash(string from) {
		if (GameManager.instance.can_sfx()) {
			switch (from) {
			    case "big":
					r = UnityEngine.Random.Range(0, crashSoundsBig.Length);
					audio_crash.clip = crashSoundsBig[r];
					break;
				
			    case "med":
					r = UnityEngine.Random.Range(0, crashSoundsMed.Length);
					audio_crash.clip = crashSoundsMed[r];
					break;
				    
				case "sma":
					r = UnityEngine.Random.Range(0, crashSoundsSmall.Length);
					audio_crash.clip = crashSoundsSmall[r];
					break;
				    
				default:
					audio_crash.clip = crashSoundsSmall[0];
					break;
			}
			audio_crash.pitch = 1.0f + UnityEngine.Random.Range(-0.3f, 0.3f);
			audio_crash.Play();
		}
	}
	
	/// <summary>
	/// Records the rigidbody's base mass for wheelie restores and applies the configured center of
	/// mass.
	/// </summary>
	public virtual void Main() {
		myMass = rigidbody.mass;
		rigidbody.centerOfMass = centerOfMass;
	}
}
