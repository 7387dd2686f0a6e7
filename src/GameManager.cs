/*
 * Runs the game's start-up and holds its shared state: one persistent component owns settings,
 * local high-score tables, music, menu sounds, a full-screen fade and the license check that
 * decides between the full and demo scenes. Awake raises the resolution and calls setGameQuality,
 * which reads stored credentials and sets DEMO. Start waits until the resolution notice is
 * dismissed, then loads settings, starts music and either loads the demo scene or runs
 * getCustomerOk and picks a scene from licenseState. Most game state sits in public static fields
 * so other scripts can read and write it without a reference. Score and settings changes reach
 * disk only through SaveSettings and SaveScores, which write PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager : MonoBehaviour {
	/// <summary>
	/// Sent to the server as an integer by sendDemoStat.
	/// </summary>
	public VendorCode vendor = VendorCode.Quamelin;
	public GUISkin mySkin;
	/// <summary>
	/// Kept alive across scene loads together with this component and the music transform, in every
	/// branch of Start.
	/// </summary>
	public GamepadController GPC;
	public static string version = "4.5";
	/// <summary>
	/// When true, Start loads the demo scene and UpdateScores neither saves nor posts scores;
	/// setGameQuality clears it and then sets it again unless credentials pass.
	/// </summary>
	public static bool DEMO;
	public static bool debug;
	/// <summary>
	/// Assigned in Awake; setSound reaches the music methods through it.
	/// </summary>
	public static GameManager instance;
	/// <summary>
	/// Filled in by getCustomerOk; Start waits for that coroutine and then switches on this value
	/// to choose a scene.
	/// </summary>
	public static LicenseState licenseState;
	//needed by themeidanaised tooltip
	public static bool firstNitro = true;
	public static bool firstGravity = true;
	public static bool firstMirror = true;
	public static bool firstSuperjump = true;
	public static bool firstTeleport = true;
	public static bool firstSlider = true;
	public static bool firstHints = true;
	/// <summary>
	/// Persisted as 0 or 1 under the key of the same name.
	/// </summary>
	public static bool showMessages = true;
	//optionals
	public static bool showNitro;
	public static bool showGravity;
	public static bool showMirror;
	public static bool showSuperjump;
	public static bool showTeleport;
	public static bool showSlider;
	public static bool showTrophy;
	//fps
	public static string fps = "FPS: 200";
	/// <summary>
	/// Alpha from 0 to 1 of the black overlay that OnGUI draws over the whole screen while it is
	/// above zero; doFader animates it.
	/// </summary>
	public static float fader;
	//user
	public static string uname = "";
	public static string userid = "";
	public static string iWoz = "";
	//game
	public static float gameTime = 60.0f;
	/// <summary>
	/// Serves as the score for game modes 1 to 4, where a smaller time ranks higher; PostScore
	/// sends it truncated to whole seconds.
	/// </summary>
	public static float gameTimer;
	public static bool gameRunning = false;
	public static float countdowntogo = 3.0f;
	public static bool hardtoreach;
	public static int hardtoreach_num;
	public static int outofarena_num;
	public static bool pausing;
	public static int bubbleCount;
	public static int nextBubble;
	public static int num_bonuses;
	//speedo & boosto
	public static float genScore;
	public static int speedScore;
	public static float speedoRPM;
	//toggle advertising
	public static bool isAdvertising = true;
	//camera collision
	public static int camcolliding;
	//flags
	public static bool colliding;
	public static bool jumping;
	public static bool resetting;
	public static bool mirroring;
	public static bool teleporting;
	//game modes
	public static int gameModeNum;
	public static gameTimer gTimer;
	public static bool isInternet;
	//options
	public static float opt_sensitivity = 1;
	public static float opt_gravity = 4;
	public static float opt_highspeed = 35;
	public static bool opt_fps;
	public static bool opt_saving = true;
	public static int opt_mirror;
	public static bool opt_gameoptions;
	/// <summary>
	/// Values 1 to 4 pick Track1 to Track4 in music_track_change; other values leave the current
	/// clip in place.
	/// </summary>
	public static int opt_music = 1;
	/// <summary>
	/// Encodes two switches: can_sfx is true for 1 or 3 and can_music for 2 or more, so 0 means
	/// silence, 1 effects only, 2 music only and 3 both.
	/// </summary>
	public static int opt_sound = 3;
	public static float opt_volume = 1;
	public static bool opt_gamepad;
	public static int opt_nighttime;
	public static bool opt_obstacles = true;
	/// <summary>
	/// Read back with GetFloat and truncated, so 1.9 would become camera 1.
	/// </summary>
	public static int opt_def_camera = 1;
	//for graphics vendors
	public static string gfxCard;
	/// <summary>
	/// Lower-cased in Awake together with gfxCard so the Contains checks in setGameQuality and
	/// LoadSettings match regardless of case.
	/// </summary>
	public static string gfxVendor;
	/// <summary>
	/// 99 means no quality chosen yet; setGameQuality replaces it with 0 or 1 from the graphics
	/// hardware, and LoadSettings then overrides it with any stored value.
	/// </summary>
	public static int opt_quality = 99;
	//options end
	//turn vars
	public static float turnSense = 3.0f;
	public static float turnRestore = 3.0f;
	//nitro
	public static float nitro = 1.0f;
	public static float nitroTime = 50.0f;
	public static bool nitroEnabled;
	public static bool mirrorEnabled;
	public static bool superjumpEnabled;
	public static bool teleportEnabled;
	public static bool gravityEnabled;
	public static bool sliderEnabled;
	public static int numTeleports;
	//wheels
	public static int wheelsoff;
	//trophy
	public static int hangTime;
	public static int twoWheel;
	public static int oneWheel;
	public static int Wheelie;
	//leaderboard filters
	public static int filterHS = 1;
	public static int filterGS = 1;
	public static int filterC = 1;
	public static int filterL = 1;
	public static int filterNumber;
	public static int bon100;
	public static int bon500;
	public static int bon5000;
	public static int superSpin;
	//current car
	public static int car_choice = 1;
	/// <summary>
	/// LoadSettings caps this and car_choice at 10; lower values are not checked.
	/// </summary>
	public static int env_choice = 1;
	public static string last_trig = "";
	//can start
	public static bool can_start = false;
	//scores need saved
	public static bool scores_saved = true;
	public static bool flying = false;
	//screens
	public static bool show_gameoptions;
	public static bool show_instructions;
	public static bool show_scores;
	public static bool show_globalscores;
	public static bool buttonAcc;
	public static bool buttonDec;
	//music sources
	public Transform audioclip;
	/// <summary>
	/// Track1 to Track4 play through the AudioSource on the audioclip transform.
	/// </summary>
	public AudioClip Track1;
	public AudioClip Track2;
	public AudioClip Track3;
	public AudioClip Track4;

	/// <summary>
	/// Runs before Start, so gfxCard, gfxVendor, DEMO and the credentials are ready before
	/// LoadSettings and the license check use them.
	/// </summary>
	public void Awake () {

		// Windows smaller than 800 by 600 in either dimension are resized, keeping the current
		// full-screen mode.
		if (Screen.width < 800 || Screen.height < 600) {
			dprint("Pushing resolution up to 800x600 from " + Screen.width + "x" + Screen.height);
			Screen.SetResolution(800, 600, Screen.fullScreen);
			// Holds Start at its wait loop and makes OnGUI show the notice until the player
			// presses Continue.
			forcedUpRes = true;

		}

		//in-memory object. lets you access an instance via code
		instance = this;
		// SystemInfo names can be null on some platforms only if the engine returns null; the
		// shown code lower-cases them directly.
		gfxCard = SystemInfo.graphicsDeviceName.ToLower();
		gfxVendor = SystemInfo.graphicsDeviceVendor.ToLower();
		//godamn resolution wrappers
		setGameQuality();
	}

	/// <summary>
	/// Cleared only by the Continue button in OnGUI.
	/// </summary>
	private bool forcedUpRes;
	/// <summary>
	/// Start also waits while this is true; setGameQuality always leaves it false.
	/// </summary>
	private bool checkingQuality;
	/// <summary>
	/// Runs as a coroutine so it can wait one frame at a time for the notice and then for the
	/// license request before choosing a scene.
	/// </summary>
	public IEnumerator Start () {
		//We can't show our warning about minimum supported resolution until OnGUI is running, so we need to wait for a few frames before continuing
		while (forcedUpRes || checkingQuality)
		{
			// Yields a frame so OnGUI keeps running and the Continue button can clear forcedUpRes.
			yield return null;
		}


		//load settings
		LoadSettings();
		//set up music
		audioclip.audio.volume = opt_volume;
		// setSound has to follow LoadSettings so it sees the stored opt_sound rather than the
		// field default.
		setSound();
		music_track_change();

		// Demo runs skip the score load and the network license check and never set isInternet
		// true.
		if( DEMO ) {
			isInternet = false;
			if (opt_gamepad) GamepadController.enableGamepad(); else GamepadController.disableGamepad();
			//persistant
			DontDestroyOnLoad (this);
			DontDestroyOnLoad (audioclip);
			DontDestroyOnLoad (GPC);
			//load demo scene
			Application.LoadLevel("_Demo");
		} else {
			//load scored
			LoadScores();
			// Blocks until getCustomerOk finishes, which takes at most about five seconds of
			// polling.
			yield return StartCoroutine( getCustomerOk());
			switch(licenseState)
			{
				// The only branch that opens the title scene; getCustomerOk also returns this
				// state when the server cannot be reached.
				case LicenseState.OK: //all is well
				{
					if (opt_gamepad) {
						GamepadController.enableGamepad();
					} else {
						GamepadController.disableGamepad();
					}

					//persistant
					DontDestroyOnLoad (this);
					DontDestroyOnLoad (audioclip);
					DontDestroyOnLoad (GPC);
					//load title scene
					Application.LoadLevel("_Title");
					break;
				}
				// Illegal, NeedsReset and BlackListed are handled the same way: the stored iWoz
				// and userid are deleted, so the next launch also fails the credential check in
				// setGameQuality, and the game drops to the demo scene.
				case LicenseState.Illegal: //cracked serial
				{
					//persistant
					PlayerPrefs.DeleteKey("iWoz");
					PlayerPrefs.DeleteKey("userid");
					// Setting DEMO here also stops UpdateScores from saving or posting for the
					// rest of the session.
					DEMO = true;
					DontDestroyOnLoad(this);
					DontDestroyOnLoad(audioclip);
				 	DontDestroyOnLoad(GPC);
					Application.LoadLevel("_Demo");
					break;
				}
			 	case LicenseState.NeedsReset: //old customer needs reset
			 	{
					//persistant
					PlayerPrefs.DeleteKey("iWoz");
					PlayerPrefs.DeleteKey("userid");
					DEMO = true;
					DontDestroyOnLoad(this);
					DontDestroyOnLoad(audioclip);
				 	DontDestroyOnLoad(GPC);
					Application.LoadLevel("_Demo");
					break;
				}
				case LicenseState.BlackListed: //toook uname
				{
					//persistant
					PlayerPrefs.DeleteKey("iWoz");
					PlayerPrefs.DeleteKey("userid");
					DEMO = true;
					DontDestroyOnLoad(this);
					DontDestroyOnLoad(audioclip);
			 		DontDestroyOnLoad(GPC);
					Application.LoadLevel("_Demo");
					break;
				}
			}
		}

	}

	/// <summary>
	/// Writes car, level, mode, sound, music, quality, night-time and the three float options, then
	/// reapplies the frame-rate cap; always returns true.
	/// </summary>
	public bool SaveSettings(){
		PlayerPrefs.SetInt("car_choice",car_choice);
		PlayerPrefs.SetInt("env_choice",env_choice);
		PlayerPrefs.SetInt("gameModeNum",gameModeNum);
		PlayerPrefs.SetInt("opt_sound",opt_sound);
		PlayerPrefs.SetInt("opt_music",opt_music);
		PlayerPrefs.SetInt("opt_quality",opt_quality);
		PlayerPrefs.SetInt("opt_nighttime",opt_nighttime);

		PlayerPrefs.SetFloat("opt_sensitivity",opt_sensitivity);
		PlayerPrefs.SetFloat("opt_gravity",opt_gravity);
		PlayerPrefs.SetFloat("opt_highspeed",opt_highspeed);
		// Booleans are stored as 0 or 1 ints; LoadSettings reads any value other than 0 as true.
		if (opt_saving == false)
			PlayerPrefs.SetInt("opt_saving",0);
		else
			PlayerPrefs.SetInt("opt_saving",1);
		if (opt_gamepad == false)
			PlayerPrefs.SetInt("opt_gamepad",0);
		else
			PlayerPrefs.SetInt("opt_gamepad",1);
		if (opt_obstacles == false)
			PlayerPrefs.SetInt("opt_obstacles",0);
		else
			PlayerPrefs.SetInt("opt_obstacles",1);
		if (showMessages == false)
			PlayerPrefs.SetInt("showMessages",0);
		else
			PlayerPrefs.SetInt("showMessages",1);

		// Quality 0 caps the frame rate at 50 and quality 1 at 75; any other value leaves
		// targetFrameRate unchanged.
		switch(opt_quality){
			case 0: {
				Application.targetFrameRate = 50;
				break;
			} case 1: {
				Application.targetFrameRate = 75;
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Each read passes the field's current value as the default, so a missing key keeps the
	/// initializer; showMessages, opt_fps, opt_saving and opt_obstacles default to true.
	/// </summary>
	public bool LoadSettings(){
		//set default values
		gameModeNum = PlayerPrefs.GetInt("gameModeNum",gameModeNum);
		if (PlayerPrefs.GetInt("showMessages",1) == 0)
			showMessages = false;
		else
			showMessages = true;
		// A stored car above 10 is reduced to 10, for example 12 becomes 10.
		car_choice = PlayerPrefs.GetInt("car_choice",car_choice);
		if (car_choice > 10)
			car_choice = 10;
		env_choice = PlayerPrefs.GetInt("env_choice",env_choice);
		if (env_choice > 10)
			env_choice = 10;

		opt_sensitivity = PlayerPrefs.GetFloat("opt_sensitivity",opt_sensitivity);
		// A value of exactly 1.3 is kept; 1.31 falls back to 1.0.
		if (opt_sensitivity > 1.3f)
			opt_sensitivity = 1.0f;
			//override reset... clean up latter
		opt_gravity = PlayerPrefs.GetFloat("opt_gravity",opt_gravity);
		opt_highspeed = PlayerPrefs.GetFloat("opt_highspeed",opt_highspeed);
		// Read as a float, although the field is an int.
		opt_def_camera = (int)PlayerPrefs.GetFloat("opt_def_camera",opt_def_camera);
		if (PlayerPrefs.GetInt("opt_fps",1) == 0)
			opt_fps = false;
		else
			opt_fps = true;
		if (PlayerPrefs.GetInt("opt_saving",1) == 0)
			opt_saving = false;
		else
			opt_saving = true;
		opt_sound = PlayerPrefs.GetInt("opt_sound",opt_sound);
		opt_volume = PlayerPrefs.GetFloat("opt_volume",opt_volume);
		opt_music = PlayerPrefs.GetInt("opt_music",opt_music);

		//force front view??
		opt_mirror = PlayerPrefs.GetInt("opt_mirror",2);
		opt_nighttime = PlayerPrefs.GetInt("opt_nighttime",opt_nighttime);
		opt_quality = PlayerPrefs.GetInt("opt_quality",opt_quality);
		if (PlayerPrefs.GetInt("opt_obstacles",1) == 0)
			opt_obstacles = false;
		else
			opt_obstacles = true;
		// Without the key the gamepad stays off, the same result as a stored 0.
		if (PlayerPrefs.HasKey("opt_gamepad")) {
			if (PlayerPrefs.GetInt("opt_gamepad",0) == 0) {
				opt_gamepad = false;
			} else {
				opt_gamepad = true;
			}
		} else {
			opt_gamepad = false;
		}
		// The same hardware test as in setGameQuality, but here it forces quality 0 even when the
		// player stored 1: any Intel or SiS vendor, or GeForce and Radeon names containing the
		// listed model numbers.
		if ( gfxVendor.Contains("intel") || gfxVendor.Equals("sis") || ( gfxCard.Contains("geforce") && (gfxCard.Contains("5200") || gfxCard.Contains("5500") || gfxCard.Contains("6100")) ) || ( gfxCard.Contains("radeon") &&  (gfxCard.Contains("7500") || gfxCard.Contains("8500") || gfxCard.Contains("9200") || gfxCard.Contains("9500")) ) ) {
			opt_quality = 0;
		}

		// Applies the cap for the quality that was finally chosen, including the forced 0 above.
		switch(opt_quality){
			case 0: {
				Application.targetFrameRate = 50;
				break;
			} case 1: {
				Application.targetFrameRate = 75;
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Stops the music on quit.
	/// </summary>
	public void OnApplicationQuit(){
		audioclip.audio.Stop();
	}

	/// <summary>
	/// Draws through mySkin, whose named styles the boxes, label and button use.
	/// </summary>
	public void OnGUI(){
		GUI.skin = mySkin;
		// Covers the screen with the notice until Continue clears forcedUpRes, which lets Start
		// continue.
		if (forcedUpRes) {
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "", "opt_background");
			GUI.Box(new Rect(Screen.width/2-100, Screen.height/2-100, 200, 200), "", "Main_Blurb");
			GUI.Label(new Rect(Screen.width/2-80, Screen.height/2-100, 160, 150), "StuntMANIA no longer supports resolutions below 800x600, so we have adjusted your screen resolution for you.", "labelC");
			if (GUI.Button(new Rect( Screen.width/2-60, Screen.height/2+40, 120, 50 ), "Continue", "Main_Button"))
				forcedUpRes = false;
		}
		// The alpha is written into GUI.color before the black box so the overlay fades with
		// fader.
		if (fader>0) {
			Color color = GUI.color;
			color.a = fader;
			GUI.color = color;
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),"","black");
		}

	}

	//...Highscores

	public bool CheckScores() {
		// Compares the current result with slot 9, the weakest entry of the current mode's top
		// ten; UpdateScores uses the same conditions.
		bool meetsScores = false;
		// Modes 0 and 5 use genScore truncated to int, higher being better; modes 1 to 4 use
		// gameTimer, lower being better.
		switch( gameModeNum ) {
			case 0: {
				meetsScores = ( (int)genScore >= bestFreeplay[9] );
				break;
			} case 1: {
				// A zero time marks an empty slot, so any run qualifies while the table has fewer
				// than ten entries; with slot 9 at 42.0, a time of 41.5 qualifies and 43 does not.
				if ( gameTimer <= bestAirspeed[9] ||
					 bestAirspeed[9] == 0 ) {
						 meetsScores = true;
					 }
				break;
			} case 2: {
				if ( gameTimer <= bestBonus[9] || bestBonus[9] == 0 ) {
					meetsScores = true;
				}
				break;
			} case 3: {
				if ( gameTimer <= bestBubble[9] || bestBubble[9] == 0 ) {
					meetsScores = true;
				}
				break;
			} case 4: {
				if ( gameTimer <= bestTrick[9] || bestTrick[9] == 0 ) {
					meetsScores = true;
				}
				break;
			} case 5: {
				meetsScores = ( (int)genScore >= bestTime[9] );
				break;
			}
		}
		return meetsScores;
	}

	/// <summary>
	/// Inserts the current result into the current mode's table and returns its 1-based rank, or 99
	/// when it did not place.
	/// </summary>
	public int UpdateScores(string name) {
		// 99 means not placed; it stays 99 only if no slot is beaten.
		int rank = 99;
		int i = 0;
		switch( gameModeNum ) {
			case 0: {
				// Walks from the weakest slot to the best, shifting each beaten entry down one
				// place; because the table is sorted, beaten slots form one run at the bottom and
				// rank ends on the highest of them.
				for (i = 9; i >= 0; i--) {
					if ( (int)genScore >= bestFreeplay[i] ) {
						// Slot 9 has nowhere to shift to, so the new entry is written straight
						// over it and the old last entry is dropped.
						if (i == 9) {
							bestFreeplay[i] = (int)genScore;
							nameFreeplay[i] = name;
							carFreeplay[i] = car_choice;
							levelFreeplay[i] = env_choice;
							dayFreeplay[i] = opt_nighttime;
							rank = i;
						} else {
							// Moves all five parallel arrays together so name, car, level and day
							// stay with their score; for example, with scores 500, 400, 300 and
							// then zeros, a 350 shifts the zeros and 300 down and leaves rank at
							// 2.
							bestFreeplay[i+1] = bestFreeplay[i];
							nameFreeplay[i+1] = nameFreeplay[i];
							carFreeplay[i+1] = carFreeplay[i];
							levelFreeplay[i+1] = levelFreeplay[i];
							dayFreeplay[i+1] = dayFreeplay[i];
							rank = i;
						}
					}
				}
				// Writes the new entry into the freed slot; in the example above 350 lands at
				// index 2 and the method returns 3.
				if (rank < 99) {
					bestFreeplay[rank] = (int)genScore;
					nameFreeplay[rank] = name;
					carFreeplay[rank] = car_choice;
					levelFreeplay[rank] = env_choice;
					dayFreeplay[rank] = opt_nighttime;
				}
				break;
			} case 1: {
				for (i = 9; i >= 0; i--) {
					// Zero slots count as beaten, so empty entries sink below real times; for
					// times 20, 30 and then zeros, a 25 goes to index 1 and the method returns 2.
					if ( gameTimer <= bestAirspeed[i] || bestAirspeed[i] == 0 ) {
						if (i == 9) {
							bestAirspeed[i] = gameTimer;
							nameAirspeed[i] = name;
							carAirspeed[i] = car_choice;
							levelAirspeed[i] = env_choice;
							dayAirspeed[i] = opt_nighttime;
							rank = i;
						} else {
							bestAirspeed[i+1] = bestAirspeed[i];
							nameAirspeed[i+1] = nameAirspeed[i];
							carAirspeed[i+1] = carAirspeed[i];
							levelAirspeed[i+1] = levelAirspeed[i];
							dayAirspeed[i+1] = dayAirspeed[i];
							rank = i;
						}
					}
				}
				if (rank < 99) {
					bestAirspeed[rank] = gameTimer;
					nameAirspeed[rank] = name;
					carAirspeed[rank] = car_choice;
					levelAirspeed[rank] = env_choice;
					dayAirspeed[rank] = opt_nighttime;
				}
				break;
			} case 2: {
				for (i = 9; i >= 0; i--) {
					if ( gameTimer <= bestBonus[i] || bestBonus[i] == 0 ) {
						if (i == 9) {
							bestBonus[i] = gameTimer;
							nameBonus[i] = name;
							carBonus[i] = car_choice;
							levelBonus[i] = env_choice;
							dayBonus[i] = opt_nighttime;
							rank = i;
						} else {
							bestBonus[i+1] = bestBonus[i];
							nameBonus[i+1] = nameBonus[i];
							carBonus[i+1] = carBonus[i];
							levelBonus[i+1] = levelBonus[i];
							dayBonus[i+1] = dayBonus[i];
							rank = i;
						}
					}
				}
				if (rank < 99) {
					bestBonus[rank] = gameTimer;
					nameBonus[rank] = name;
					carBonus[rank] = car_choice;
					levelBonus[rank] = env_choice;
					dayBonus[rank] = opt_nighttime;
				}
				break;
			} case 3: {
				for (i = 9; i >= 0; i--) {
					if ( gameTimer <= bestBubble[i] || bestBubble[i] == 0 ) {
						if (i == 9) {
							bestBubble[i] = gameTimer;
							nameBubble[i] = name;
							carBubble[i] = car_choice;
							levelBubble[i] = env_choice;
							dayBubble[i] = opt_nighttime;
							rank = i;
						} else {
							bestBubble[i+1] = bestBubble[i];
							nameBubble[i+1] = nameBubble[i];
							carBubble[i+1] = carBubble[i];
							levelBubble[i+1] = levelBubble[i];
							dayBubble[i+1] = dayBubble[i];
							rank = i;
						}
					}
				}
				if (rank < 99) {
					bestBubble[rank] = gameTimer;
					nameBubble[rank] = name;
					carBubble[rank] = car_choice;
					levelBubble[rank] = env_choice;
					dayBubble[rank] = opt_nighttime;
				}
				break;
			} case 4: {
				for (i = 9; i >= 0; i--) {
					if ( gameTimer <= bestTrick[i] || bestTrick[i] == 0 ) {
						if (i == 9) {
							bestTrick[i] = gameTimer;
							nameTrick[i] = name;
							carTrick[i] = car_choice;
							levelTrick[i] = env_choice;
							dayTrick[i] = opt_nighttime;
							rank = i;
						} else {
							bestTrick[i+1] = bestTrick[i];
							nameTrick[i+1] = nameTrick[i];
							carTrick[i+1] = carTrick[i];
							levelTrick[i+1] = levelTrick[i];
							dayTrick[i+1] = dayTrick[i];
							rank = i;
						}
					}
				}
				if (rank < 99) {
					bestTrick[rank] = gameTimer;
					nameTrick[rank] = name;
					carTrick[rank] = car_choice;
					levelTrick[rank] = env_choice;
					dayTrick[rank] = opt_nighttime;
				}
				break;
			} case 5: {
				for (i = 9; i >= 0; i--) {
					if ( (int)genScore >= bestTime[i] ) {
						if (i == 9) {
							bestTime[i] = (int)genScore;
							nameTime[i] = name;
							carTime[i] = car_choice;
							levelTime[i] = env_choice;
							dayTime[i] = opt_nighttime;
							rank = i;
						} else {
							bestTime[i+1] = bestTime[i];
							nameTime[i+1] = nameTime[i];
							carTime[i+1] = carTime[i];
							levelTime[i+1] = levelTime[i];
							dayTime[i+1] = dayTime[i];
							rank = i;
						}
					}
				}
				if (rank < 99) {
					bestTime[rank] = (int)genScore;
					nameTime[rank] = name;
					carTime[rank] = car_choice;
					levelTime[rank] = env_choice;
					dayTime[rank] = opt_nighttime;
				}
				break;
			}
		}
		// Only full-version runs are saved locally, and they are posted only when opt_saving is
		// on.
		if (DEMO==false) {
			SaveScores();
			if (opt_saving)
				StartCoroutine(PostScore());
		}

		// Converts the 0-based slot to a 1-based rank and passes 99 through unchanged.
		return (rank == 99)?rank:rank+1;
	}

	/// <summary>
	/// Each mode has five parallel ten-slot arrays indexed by rank, best first; UpdateScores,
	/// SaveScores and LoadScores all assume ten slots.
	/// </summary>
	public int[] bestFreeplay = new int[10];
	public string[] nameFreeplay = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carFreeplay = new int[10];
	public int[] levelFreeplay = new int[10];
	public int[] dayFreeplay = new int[10];
	public float[] bestAirspeed = new float[10];
	public string[] nameAirspeed = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carAirspeed = new int[10];
	public int[] levelAirspeed = new int[10];
	public int[] dayAirspeed = new int[10];
	public float[] bestBubble = new float[10];
	public string[] nameBubble = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carBubble = new int[10];
	public int[] levelBubble = new int[10];
	public int[] dayBubble = new int[10];
	public float[] bestBonus = new float[10];
	public string[] nameBonus = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carBonus = new int[10];
	public int[] levelBonus = new int[10];
	public int[] dayBonus = new int[10];
	public float[] bestTrick = new float[10];
	public string[] nameTrick = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carTrick = new int[10];
	public int[] levelTrick = new int[10];
	public int[] dayTrick = new int[10];
	public int[] bestTime = new int[10];
	public string[] nameTime = {"-","-","-","-","-","-","-","-","-","-"};
	public int[] carTime = new int[10];
	public int[] levelTime = new int[10];
	public int[] dayTime = new int[10];

	/// <summary>
	/// Stores every slot under a key made of the array name, an underscore and the slot index, for
	/// example bestBonus_3.
	/// </summary>
	public void SaveScores() {
		int i = 0;
		for (i = 0; i < 10; i++) {
			// FREEPLAY SCORES
			PlayerPrefs.SetInt( "bestFreeplay_"+i, bestFreeplay[i] );
			PlayerPrefs.SetString( "nameFreeplay_"+i, nameFreeplay[i] );
			PlayerPrefs.SetInt( "carFreeplay_"+i, carFreeplay[i] );
			PlayerPrefs.SetInt( "levelFreeplay_"+i, levelFreeplay[i] );
			PlayerPrefs.SetInt( "dayFreeplay_"+i, dayFreeplay[i] );
			// AIRSPEED SCORES
			PlayerPrefs.SetFloat( "bestAirspeed_"+i, bestAirspeed[i] );
			PlayerPrefs.SetString( "nameAirspeed_"+i, nameAirspeed[i] );
			PlayerPrefs.SetInt( "carAirspeed_"+i, carAirspeed[i] );
			PlayerPrefs.SetInt( "levelAirspeed_"+i, levelAirspeed[i] );
			PlayerPrefs.SetInt( "dayAirspeed_"+i, dayAirspeed[i] );
			// BONUS SCORES
			PlayerPrefs.SetFloat( "bestBonus_"+i, bestBonus[i] );
			PlayerPrefs.SetString( "nameBonus_"+i, nameBonus[i] );
			PlayerPrefs.SetInt( "carBonus_"+i, carBonus[i] );
			PlayerPrefs.SetInt( "levelBonus_"+i, levelBonus[i] );
			PlayerPrefs.SetInt( "dayBonus_"+i, dayBonus[i] );
			// BUBBLE SCORES
			PlayerPrefs.SetFloat( "bestBubble_"+i, bestBubble[i] );
			PlayerPrefs.SetString( "nameBubble_"+i, nameBubble[i] );
			PlayerPrefs.SetInt( "carBubble_"+i, carBubble[i] );
			PlayerPrefs.SetInt( "levelBubble_"+i, levelBubble[i] );
			PlayerPrefs.SetInt( "dayBubble_"+i, dayBubble[i] );
			// BEST TRICK SCORES
			PlayerPrefs.SetFloat( "bestTrick_"+i, bestTrick[i] );
			PlayerPrefs.SetString( "nameTrick_"+i, nameTrick[i] );
			PlayerPrefs.SetInt( "carTrick_"+i, carTrick[i] );
			PlayerPrefs.SetInt( "levelTrick_"+i, levelTrick[i] );
			PlayerPrefs.SetInt( "dayTrick_"+i, dayTrick[i] );
			// MOST TIME SCORES
			PlayerPrefs.SetInt( "bestTime_"+i, bestTime[i] );
			PlayerPrefs.SetString( "nameTime_"+i, nameTime[i] );
			PlayerPrefs.SetInt( "carTime_"+i, carTime[i] );
			PlayerPrefs.SetInt( "levelTime_"+i, levelTime[i] );
			PlayerPrefs.SetInt( "dayTime_"+i, dayTime[i] );
		}
		// Also saves the player name read by setGameQuality on the next launch.
		PlayerPrefs.SetString( "uname", uname );

	}



	/// <summary>
	/// Missing keys give 0 and an empty name, so a fresh install replaces the dash placeholders
	/// with empty strings.
	/// </summary>
	public void LoadScores() {
		int i = 0;
		for (i = 0; i < 10; i++) {
			bestFreeplay[i] = PlayerPrefs.GetInt( "bestFreeplay_"+i, 0 );
			nameFreeplay[i] = PlayerPrefs.GetString( "nameFreeplay_"+i, "" );
			carFreeplay[i] = PlayerPrefs.GetInt( "carFreeplay_"+i, 0 );
			levelFreeplay[i] = PlayerPrefs.GetInt( "levelFreeplay_"+i, 0 );
			dayFreeplay[i] = PlayerPrefs.GetInt( "dayFreeplay_"+i, 0 );
			bestAirspeed[i] = PlayerPrefs.GetFloat( "bestAirspeed_"+i, 0 );
			nameAirspeed[i] = PlayerPrefs.GetString( "nameAirspeed_"+i, "" );
			carAirspeed[i] = PlayerPrefs.GetInt( "carAirspeed_"+i, 0 );
			levelAirspeed[i] = PlayerPrefs.GetInt( "levelAirspeed_"+i, 0 );
			dayAirspeed[i] = PlayerPrefs.GetInt( "dayAirspeed_"+i, 0 );
			bestBonus[i] = PlayerPrefs.GetFloat( "bestBonus_"+i, 0 );
			nameBonus[i] = PlayerPrefs.GetString( "nameBonus_"+i, "" );
			carBonus[i] = PlayerPrefs.GetInt( "carBonus_"+i, 0 );
			levelBonus[i] = PlayerPrefs.GetInt( "levelBonus_"+i, 0 );
			dayBonus[i] = PlayerPrefs.GetInt( "dayBonus_"+i, 0 );
			bestBubble[i] = PlayerPrefs.GetFloat( "bestBubble_"+i, 0 );
			nameBubble[i] = PlayerPrefs.GetString( "nameBubble_"+i, "" );
			carBubble[i] = PlayerPrefs.GetInt( "carBubble_"+i, 0 );
			levelBubble[i] = PlayerPrefs.GetInt( "levelBubble_"+i, 0 );
			dayBubble[i] = PlayerPrefs.GetInt( "dayBubble_"+i, 0 );
			bestTrick[i] = PlayerPrefs.GetFloat( "bestTrick_"+i, 0 );
			nameTrick[i] = PlayerPrefs.GetString( "nameTrick_"+i, "" );
			carTrick[i] = PlayerPrefs.GetInt( "carTrick_"+i, 0 );
			levelTrick[i] = PlayerPrefs.GetInt( "levelTrick_"+i, 0 );
			dayTrick[i] = PlayerPrefs.GetInt( "dayTrick_"+i, 0 );
			bestTime[i] = PlayerPrefs.GetInt( "bestTime_"+i, 0 );
			nameTime[i] = PlayerPrefs.GetString( "nameTime_"+i, "" );
			carTime[i] = PlayerPrefs.GetInt( "carTime_"+i, 0 );
			levelTime[i] = PlayerPrefs.GetInt( "levelTime_"+i, 0 );
			dayTime[i] = PlayerPrefs.GetInt( "dayTime_"+i, 0 );
		}
	}

	//HIGHSCORE POST
	public IEnumerator PostScore() {

		//post score to server
		string highscore_url = "http://games.example/stuntmania/post_score_4.asp";
		// Posts the finished run and its trick counters to the score server; the gamemode field
		// joins the mode number and userid with an underscore.
		float timer = 5.0f; // max. five seconds to wait
		WWWForm form = new WWWForm();
		// genScore and gameTimer are both sent truncated to whole numbers.
		form.AddField("gamescore", (int)genScore);
		form.AddField("car", car_choice);
		form.AddField("env", env_choice);
		//personal stuff
		form.AddField("ht", hangTime);
		form.AddField("wheelies", Wheelie);
		form.AddField("outofarena", outofarena_num);
		form.AddField("hardtoreach", hardtoreach_num);
		form.AddField("b100", bon100);
		form.AddField("b500", bon500);
		form.AddField("b5000", bon5000);
		form.AddField("ss", superSpin);
		form.AddField("gametime", (int)gameTimer);
		//name
		form.AddField("name", uname);
		//game mode
		form.AddField("gamemode", gameModeNum+"_"+userid);
		//gameoptions
		form.AddField("nighttime", opt_nighttime);

		// Each enabled power-up is sent as 1, otherwise 0.
		form.AddField("bNitro", (nitroEnabled)?1:0);
		form.AddField("bTeleport", (teleportEnabled)?1:0);
		form.AddField("bSuperjump", (superjumpEnabled)?1:0);
		form.AddField("bMirror", (mirrorEnabled)?1:0);
		form.AddField("bGravity", (gravityEnabled)?1:0);
		form.AddField("bDrift", (sliderEnabled)?1:0);
		//post
		WWW w = new WWW(highscore_url, form);
		// check for errors/time out
		while(timer>0 && !w.isDone) {
			yield return w;
			timer-=Time.deltaTime;
		}
        // Both outcome branches are empty, so the reply does not change any state.
        if(!string.IsNullOrEmpty(w.error) || !w.isDone) {
            //ERROR
        } else {
			if(w.text.ToString() == "ok") {
				//SUCCESS
	 		} else {
				//ERROR
			}
		}
	}




	/// <summary>
	/// IN fades the black overlay away over about half a second at two units per second; OUT fades
	/// to black, unpauses and fades back in.
	/// </summary>
	public IEnumerator doFader(string dir) {
		// Any string other than IN or OUT does nothing.
		if( dir == "IN") {
			fader = 1;
			//ease to black
			while (fader>0) {
				fader -= Time.deltaTime*2;
				yield return null;
			}
		} else if ( dir == "OUT" ) {
			// Starting from 0 and adding twice the frame time reaches 1 after about half a second.
			fader = 0;
			//ease to color
			while (fader<1) {
				fader += Time.deltaTime*2;
				yield return null;
			}
			// These run while the screen is fully black, so leaving the options screen and
			// restoring time scale happen out of view.
			opt_gameoptions = false;
			Time.timeScale = 1;
			pausing = false;
			fader = 1;
			//ease in game return
			while (fader>0) {
				fader -= Time.deltaTime*2;
				yield return null;
			}
			// Resets to exactly 0 because the loop can stop slightly below zero.
			fader = 0;
		}
	}

	/// <summary>
	/// Accepts any value System.Convert can turn into a float and caps it at opt_volume; with
	/// opt_volume 0.8, a request of 1.0 gives 0.8 and 0.5 stays 0.5.
	/// </summary>
	public void music_volume(object v){
		if( System.Convert.ToSingle(v) <= opt_volume )
			audioclip.audio.volume = System.Convert.ToSingle(v);
		else
			audioclip.audio.volume = opt_volume;

	}

	/// <summary>
	/// Stops the music only if it is playing.
	/// </summary>
	public void music_stop(){
		if(audioclip.audio.isPlaying)
			audioclip.audio.Stop();
	}

	/// <summary>
	/// Plays only when opt_sound allows music and the track is not already playing.
	/// </summary>
	public void music_start(){
		if(can_music())
			if(!audioclip.audio.isPlaying)
				audioclip.audio.Play();
	}

	/// <summary>
	/// Selects the clip for opt_music and then tries to start playback through music_start.
	/// </summary>
	public void music_track_change(){
		switch( opt_music ) {
			case 1: {
				audioclip.audio.clip = Track1;
				break;
			} case 2: {
				audioclip.audio.clip = Track2;
				break;
			} case 3: {
				audioclip.audio.clip = Track3;
				break;
			} case 4: {
				audioclip.audio.clip = Track4;
				break;
			}
		}
		music_start();
	}

	/// <summary>
	/// Values below 2 stop music; 2 and 3 start it, since can_music is true for them.
	/// </summary>
	public void setSound() {
		if ( opt_sound < 2 )
			instance.music_stop();
		else
			instance.music_start();
	}

	/// <summary>
	/// True for sound settings 1 and 3.
	/// </summary>
	public bool can_sfx(){
		if(opt_sound==1 || opt_sound==3)
			return true;
		else
			return false;
	}

	/// <summary>
	/// True for sound settings 2 and 3.
	/// </summary>
	public bool can_music(){
		if(opt_sound<=1)
			return false;
		else
			return true;
	}

	//SOundsss*************************************************///
	public AudioClip[] menuSound;
	/// <summary>
	/// Maps a menu event name to an entry of menuSound, which must hold at least eight clips;
	/// unknown names play nothing.
	/// </summary>
	public void playMenuSound(string item)
	{
		// Nothing plays when the sound setting excludes effects, or while this object's own
		// AudioSource is already playing.
		if(can_sfx()) // only sound if sound option enabled
		{
			//check if sound is already playing, if so, don't play next sound
			if(!this.audio.isPlaying)
			{
				switch( item ) {
					case "Normal": {
						this.audio.PlayOneShot(menuSound[0]);
						break;
					} case "Start": {
						this.audio.PlayOneShot(menuSound[1]);
						break;
					} case "Swoosh": {
						this.audio.PlayOneShot(menuSound[2]);
						break;
					} case "Smack": {
						this.audio.PlayOneShot(menuSound[3]);
						break;
					} case "ESC": {
						this.audio.PlayOneShot(menuSound[4]);
						break;
					} case "HighScore": {
						this.audio.PlayOneShot(menuSound[5]);
						break;
					} case "FanFare": {
						this.audio.PlayOneShot(menuSound[6]);
						break;
					} case "Switch": {
						// Reuses the ESC clip at half volume.
						this.audio.PlayOneShot(menuSound[4],0.5f);
						break;
					} case "Camera": {
						this.audio.PlayOneShot(menuSound[7]);
						break;
					}
				}
			}
		}
	}

	/*****************download item git demo stat*******************///
	//send back who downloaded a demo, no IP collected
	public IEnumerator sendDemoStat(){
		// Posts which player build and vendor code a demo runs from; it returns at once in the
		// macOS editor.
		if (Application.platform == RuntimePlatform.OSXEditor)
			yield break;
		// 1 for the Dashboard widget, 2 for the Windows player, and 0 for the macOS player and
		// every other platform.
		int widget = 0;
		if(Application.platform == RuntimePlatform.OSXDashboardPlayer)
			widget = 1;
		else if(Application.platform == RuntimePlatform.OSXPlayer)
			widget = 0;
		else if(Application.platform == RuntimePlatform.WindowsPlayer)
			widget = 2;
		WWWForm form = new WWWForm();
        form.AddField("widget",widget);
        // The vendor enum is sent as its integer value.
        form.AddField("vendor",(int)vendor);
		WWW w = new WWW("http://games.example/stuntmania/demo_stat.aspx", form);
		yield return w;
		form = null;
		w = null;
	}

	/// <summary>
	/// Called from Awake, before LoadSettings; it picks a default quality and decides whether
	/// stored credentials allow the full version.
	/// </summary>
	public void setGameQuality() {
		// Starts from the full version; every later path that fails sets DEMO back to true.
		DEMO = false;
		// Only the unset value 99 is replaced; the hardware list matches the one in LoadSettings.
		if ( opt_quality == 99 ) {
			if ( gfxVendor.Contains("intel") || gfxVendor.Equals("sis") || ( gfxCard.Contains("geforce") && (gfxCard.Contains("5200") || gfxCard.Contains("5500") || gfxCard.Contains("6100")) ) || ( gfxCard.Contains("radeon") &&  (gfxCard.Contains("7500") || gfxCard.Contains("8500") || gfxCard.Contains("9200") || gfxCard.Contains("9500")) ) ) {
				opt_quality = 0;
			} else {
				opt_quality = 1;
			}
		}

		// Both the userid and iWoz keys must exist before the credential check runs.
		if (PlayerPrefs.HasKey("userid") && PlayerPrefs.HasKey("iWoz"))
		{
			//CHECK ALGORITHM FIRST
			if( !CheckHS.DoCheckHS() ) {
				// A failed check leaves uname, userid and iWoz empty and runs the game as a demo.
				DEMO = true;
			} else {
				userid = PlayerPrefs.GetString("userid","");
				uname = PlayerPrefs.GetString("uname","");
				// Keeps a copy of the loaded name in uname_temp.
				uname_temp = uname;
				iWoz = PlayerPrefs.GetString("iWoz","");
			}
		}
		else
			DEMO = true;
		// Clears the flag Start waits on; this method never sets it to true.
		checkingQuality = false;
	}

	/// <summary>
	/// Copy of uname taken when credentials load.
	/// </summary>
	private string uname_temp = "";

	//login/credential checks
	public IEnumerator getCustomerOk() {
		// Sends iWoz and userid to the registration server and turns the reply into licenseState
		// and isInternet.
		string highscore_url = "http://games.example/register/checkCustomer.asp";
		WWWForm form = new WWWForm();
		form.AddField("who",iWoz);
		form.AddField("where",userid);
		//check first, after a second that they are not blocked from receiving data
		float timer = 0.0f;
		WWW w = new WWW(highscore_url, form);
		// Polls once per frame for up to five seconds of frame time.
		while(w.progress < 1 && timer < 5) {
			timer+=Time.deltaTime;
		 	yield return null;
		}
		// A timeout or error counts as offline and leaves the license OK, so the full version
		// still starts without a connection.
		if(w.progress < 1 || w.error != null || !w.isDone) {
			isInternet = false;
			licenseState = LicenseState.OK;
		} else if(w.isDone) {
			isInternet = true;
			// The reply text must be an integer matching a LicenseState value; int.Parse throws if
			// it is not.
			licenseState = (LicenseState)int.Parse(w.text);
		} else {
			isInternet = false;
			licenseState = LicenseState.OK;
		}
	}

	/// <summary>
	/// Returns false when the name contains any listed entry, true when it is acceptable.
	/// </summary>
	public bool checkBadnames(string word){
		string[] badwords = {
		"fuck",
		"cunt",
		"asshole",
		"bitch",
		"shtoop",
		"slut",
		"whore",
		"cock",
		"pussylicker",
		"fart",
		"slag",
		"rooter",
		"suck",
		"tits",
		" bum",
		"shlong",
		"slag",
		" poo ",
		"shit",
		"piss",
		"urine",
		"diareaha",
		"turd",
		"gonads",
		"clitorous",
		"labia",
		"crap",
		"wanker",
		"arse ",
		"fanny",
		"sperm",
		"sprog",
		" cum ",
		"phuck",
		"phuk",
		" suk ",
		" suks ",
		"jism",
		"dick",
		"penis",
		"carnalingus",
		"cunilingus",
		"testicles",
		"rectum",
		"gooch",
		"poofter",
		" gay ",
		"lesbian",
		"homosexual",
		"pillowbiter",
		"donutpuncher",
		"urinate",
		"f u c k",
		"c u n t",
		" cock",
		"cock ",
		" cock",
		" fuk",
		" fuc",
		"fuk ",
		"fuc ",
		"poobum",
		" arse",
		"FUCK",
		"FUCK BUSH",
		"Bitch"
		};
		// Both the name and each entry are upper-cased, so matching ignores case.
		word = word.ToUpper();
		for(int q = 0; q < badwords.Length; q++){
 			// Matches substrings anywhere in the name; entries with leading or trailing spaces
 			// match only where the name has that space, so such a word at the very start or end of
 			// the name is not caught by them.
 			if(word.IndexOf(badwords[q].ToUpper()) >-1){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Prints with a DEBUG prefix only when the static debug flag is on.
	/// </summary>
	public void dprint(string txt) {
		if( debug )
			print("DEBUG: "+txt);
	}

	public void Main () {

	}
}
