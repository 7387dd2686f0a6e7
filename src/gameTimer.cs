/// <summary>
/// Runs one round of a driving game. Awake picks camera effects and how often bonuses spin. Start
/// resets the shared GameManager state, places bonuses, power-ups and numbered bubbles on tagged
/// placeholder objects, spawns the chosen car, attaches the follow camera and then waits on the
/// countdown. Once countdown_go sets GameManager.can_start, Update handles pause, slow motion,
/// camera and mirror toggles, and each mode's timer and end condition, while OnGUI draws overlays
/// from the same flags. After the countdown, every end of the round goes through Waiting, which
/// fades the screen, may record scores and loads the title scene; fadeOk stops it from starting
/// twice.
/// </summary>
[System.Serializable]
public class gameTimer : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin mySkin;
    public UnityEngine.Camera camMain;
    public UnityEngine.Collider camCollider;
    public UnityEngine.Texture2D myCarLightMap;
    /// <summary>
    /// Static, so every gameTimer shares the one value rather than holding its own. Start points it
    /// at the spawned car's child named Mirror, and the rear-view toggle in Update turns that
    /// object on or off.
    /// </summary>
    public static UnityEngine.GameObject rev_mirror;
    public UnityEngine.AudioClip audio_countdown_beep;
    public UnityEngine.AudioClip audio_countdown_go;
    public UnityEngine.AudioClip audio_slowmo;
    public UnityEngine.AudioClip audio_a10sec;
    public UnityEngine.GameObject bonus_100p;
    public UnityEngine.GameObject bonus_500p;
    public UnityEngine.GameObject bonus_5000p;
    public UnityEngine.GameObject bonus_1to41;
    /// <summary>
    /// The time scale this round wants. Update copies it into Time.timeScale whenever the two
    /// differ, so pause (0), slow motion (0.2) and normal play (1) are all set by writing here.
    /// </summary>
    private float tscale = 1;
    private int b_mirror = 99;
    private int b_superjump = 99;
    private int b_teleport = 99;
    private int b_nitro = 99;
    private int b_gravity = 99;
    /// <summary>
    /// The follow camera. It must be assigned before Start runs, because Start writes the car and
    /// its camera anchor points into it without checking for null.
    /// </summary>
    public SmoothFollow follow;
    private UnityEngine.GameObject car;
    public Car cLogic;
    /// <summary>
    /// Indexed by GameManager.car_choice. Each entry is the name of a prefab under Resources/cars,
    /// so car_choice must lie between 0 and 10 inclusive.
    /// </summary>
    private string[] carNames = new [] {"Car_Razor", "Car_Buzz", "Car_Flame", "Car_Truck", "Car_Trike", "Car_General", "Car_Hammer", "Car_Zorg", "Car_Striker", "Car_Policecar", "Car_Taxi"};
    public UnityEngine.GameObject bon_nitro;
    public UnityEngine.GameObject bon_teleport;
    public UnityEngine.GameObject bon_mirror;
    public UnityEngine.GameObject bon_superjump;
    public UnityEngine.GameObject bon_gravity;
    public UnityEngine.GameObject bon_slider;
    public UnityEngine.Texture2D pause_gui;
    public UnityEngine.Transform teleport;
    /// <summary>
    /// Alpha of the full-screen black box that OnGUI draws while this is above 0. Awake sets it to
    /// 1 so the first frame is black, doFader("IN") lowers it, and Waiting raises it again.
    /// </summary>
    public float faderBack;
    /// <summary>
    /// Alpha of the well_done or game_cancelled label drawn over the black box. It starts at 0, so
    /// the opening fade shows no text; only Waiting raises it and lowers it again.
    /// </summary>
    private float faderText;
    /// <summary>
    /// True until Waiting starts. Every caller of Waiting checks it first, so an end condition that
    /// stays true frame after frame starts the exit fade only once.
    /// </summary>
    private bool fadeOk = true;
    /// <summary>
    /// Picks the label in the exit fade: true shows game_cancelled, false shows well_done.
    /// </summary>
    private bool did_quit;
    /// <summary>
    /// True during the two seconds Caroutofbounds waits before respawning, so OnGUI shows the
    /// outofarena banner for that time.
    /// </summary>
    private bool outofbounds;
    public UnityEngine.ParticleEmitter teleport_particle;
    private bool showCrazy;
    private bool showTimed;
    private bool showTrick;
    private bool showBubble;
    private bool showAir;
    private bool showBonus;
    private bool showWait;
    public UnityEngine.Texture2D p_Gravity;
    public UnityEngine.Texture2D p_Superjump;
    public UnityEngine.Texture2D p_Nitro;
    public UnityEngine.Texture2D p_Mirror;
    public UnityEngine.Texture2D p_Teleport;
    public UnityEngine.Texture2D p_Slider;
    /// <summary>
    /// Countdown stage. OnGUI draws the countdown overlay while this is 1 to 4; the starting 4
    /// shows the first image until countdown_go moves it to 3, 2, 1 and finally 0, which hides the
    /// overlay.
    /// </summary>
    private int countdown = 4;
    private string countdown_type = string.Empty;
    /// <summary>
    /// The text "Not Set Yet" is the marker for no stored record. Start replaces it only when the
    /// mode's best entry is above 0, and both OnGUI and countdown_go compare against the same
    /// literal text, so all three must change together.
    /// </summary>
    private string countdown_score = "Not Set Yet";
    private string countdown_name = "Not Set Yet";
    /// <summary>
    /// Countdown image that countdown_go loads for each stage. OnGUI skips the overlay while it is
    /// null.
    /// </summary>
    private UnityEngine.Texture2D countdownBack;
    public UnityEngine.Cubemap myCubeMap;
    private UnityEngine.Transform carTransform;
    /// <summary>
    /// Screen sizes are read once, when the component is created. OnGUI lays everything out from
    /// these cached values rather than from the live Screen size.
    /// </summary>
    private int screenWidth = UnityEngine.Screen.width;
    private int screenWidthHalf = UnityEngine.Screen.width / 2;
    private int screenHeight = UnityEngine.Screen.height;
    private int screenHeightHalf = UnityEngine.Screen.height / 2;
    /// <summary>
    /// Bonus and power-up instances that Update rotates. Start and fill_powerup_places add to it,
    /// and Update removes entries that compare equal to null.
    /// </summary>
    private UnityScript.Lang.Array bonusestospin = new UnityScript.Lang.Array();
    private UnityEngine.Transform tbonus;
    /// <summary>
    /// Update spins the bonuses only on frames whose number divides evenly by this value, and
    /// multiplies the rotation by the same value. Fewer updates then still give the same average
    /// spin speed.
    /// </summary>
    private int spinModulator = 2;
    /// <summary>
    /// Runs before Start. It registers this object as GameManager.gTimer, picks the spin interval
    /// from opt_quality and turns the main camera's image effects on or off.
    /// </summary>
    public virtual void Awake()
    {
        GameManager.gTimer = this;
        // Lower quality spins less often. Quality 0 gives every 4th frame, quality 1 gives every
        // 3rd frame, and quality 2 or higher gives every 2nd frame.
        if (GameManager.opt_quality < 1)
        {
            spinModulator = 4;
        }
        else
        {
            if (GameManager.opt_quality < 2)
            {
                spinModulator = 3;
            }
            else
            {
                spinModulator = 2;
            }
        }
        camMain = UnityEngine.Camera.main;
        // Image effects are enabled only when all of these hold: the system supports them, quality
        // is above 0, the graphics card name contains "geforce", and the name contains none of the
        // listed model strings. Any other case turns off both glow and motion blur.
        if ((UnityEngine.SystemInfo.supportsImageEffects && GameManager.opt_quality > 0 && GameManager.gfxCard.Contains("geforce") && !GameManager.gfxCard.Contains("5200") && !GameManager.gfxCard.Contains("5500") && !GameManager.gfxCard.Contains("6100") && !GameManager.gfxCard.Contains("7300") && !GameManager.gfxCard.Contains("7600") && !GameManager.gfxCard.Contains("8880")))
        {
            // On cards that pass the check, glow is on at quality 1 and up, while motion blur also
            // needs quality 2 or higher.
            if (GameManager.opt_quality > 1)
            {
                camMain.GetComponent<MotionBlur>().enabled = true;
            }
            else
            {
                camMain.GetComponent<MotionBlur>().enabled = false;
            }
            camMain.GetComponent<GlowEffect>().enabled = true;
        }
        else
        {
            camMain.GetComponent<GlowEffect>().enabled = false;
            camMain.GetComponent<MotionBlur>().enabled = false;
        }
        // Starts the screen fully black, so nothing shows through before Start runs doFader("IN").
        faderBack = 1;
    }
    /// <summary>
    /// Coroutine that sets up the round in a fixed order. It resets state, looks up the record to
    /// show, places power-ups, bubbles and bonuses, spawns the car, wires the camera, starts the
    /// background coroutines, and finally yields on countdown_go. Start therefore ends when the
    /// countdown does.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        // Both the engine's scale and tscale are set back to 1. Update copies tscale into
        // Time.timeScale every frame, so a leftover 0 or 0.2 would freeze or slow the new round.
        UnityEngine.Time.timeScale = 1;
        tscale = 1;
        // A round starts its own timer, counters, power-ups and gravity; mode 5 counts down from gameTime.
        GameManager.can_start = false;
        GameManager.gameTimer = GameManager.gameModeNum == 5 ? GameManager.gameTime : 0;
        if (GameManager.gameModeNum == 1) GameManager.speedScore = 100000;
        GameManager.genScore = 0;
        GameManager.bubbleCount = GameManager.hangTime = GameManager.superSpin = GameManager.Wheelie = 0;
        GameManager.bon100 = GameManager.bon500 = GameManager.bon5000 = GameManager.hardtoreach_num = GameManager.outofarena_num = 0;
        GameManager.nitroEnabled = GameManager.mirrorEnabled = GameManager.superjumpEnabled = GameManager.teleportEnabled = GameManager.gravityEnabled = GameManager.sliderEnabled = false;
        // Physics.gravity is a global setting that survives a scene load, so the round always
        // starts with the default downward pull.
        UnityEngine.Physics.gravity = new UnityEngine.Vector3(0, -9.81f, 0);
        // Each mode shows element 0 of its own best list on the countdown screen. A record counts
        // only when that entry is above 0; otherwise the "Not Set Yet" marker stays, no record
        // labels are drawn, and countdown_go uses the "_e_" images. Modes above 5 keep the marker.
        int state = GameManager.gameModeNum;
        if (state == 0)
        {
            countdown_type = "Best Score";
            if (GameManager.instance.bestFreeplay[0] > 0)
            {
                countdown_score = GameManager.instance.bestFreeplay[0].ToString();
                countdown_name = "BY " + GameManager.instance.nameFreeplay[0];
            }
        }
        else
        {
            if (state == 1)
            {
                countdown_type = "Best Time";
                if (GameManager.instance.bestAirspeed[0] > 0)
                {
                    countdown_score = GameManager.instance.bestAirspeed[0].ToString();
                    countdown_name = "BY " + GameManager.instance.nameAirspeed[0];
                }
            }
            else
            {
                if (state == 2)
                {
                    countdown_type = "Best Time";
                    if (GameManager.instance.bestBonus[0] > 0)
                    {
                        countdown_score = GameManager.instance.bestBonus[0].ToString();
                        countdown_name = "BY " + GameManager.instance.nameBonus[0];
                    }
                }
                else
                {
                    if (state == 3)
                    {
                        countdown_type = "Best Time";
                        if (GameManager.instance.bestBubble[0] > 0)
                        {
                            countdown_score = GameManager.instance.bestBubble[0].ToString();
                            countdown_name = "BY " + GameManager.instance.nameBubble[0];
                        }
                    }
                    else
                    {
                        if (state == 4)
                        {
                            countdown_type = "Best Time";
                            if (GameManager.instance.bestTrick[0] > 0)
                            {
                                countdown_score = GameManager.instance.bestTrick[0].ToString();
                                countdown_name = "BY " + GameManager.instance.nameTrick[0];
                            }
                        }
                        else
                        {
                            if (state == 5)
                            {
                                countdown_type = "Best Score";
                                if (GameManager.instance.bestTime[0] > 0)
                                {
                                    countdown_score = GameManager.instance.bestTime[0].ToString();
                                    countdown_name = "BY " + GameManager.instance.nameTime[0];
                                }
                            }
                        }
                    }
                }
            }
        }
        fadeOk = true;
        // Power-ups are placed in every mode, and before the obstacles are removed. The
        // placeholder search therefore finds the powerup-tagged objects wherever they are in the
        // scene.
        fill_powerup_places();
        // On the lowest quality, or when the obstacle option is off, the object named _Obsticles
        // and all its children are deactivated.
        if (GameManager.opt_quality < 1 || !GameManager.opt_obstacles)
        {
            UnityEngine.GameObject found = UnityEngine.GameObject.Find("_Obsticles");
            if (found)
            {
                found.SetActiveRecursively(false);
            }
        }
        GameManager.countdowntogo = 3;
        // Mode 3 places 11 numbered bubbles, named and labelled "1" to "11", on distinct random
        // wp1to41 waypoints. Each chosen waypoint is destroyed and the tag is searched again, so
        // no waypoint is picked twice. The level needs at least 11 such waypoints.
        if (GameManager.gameModeNum == 3)
        {
            int bnum = 1;
            int wpnum = 99;
            UnityEngine.GameObject bubble = null;
            UnityEngine.GameObject[] obs = UnityEngine.GameObject.FindGameObjectsWithTag("wp1to41");
            for (int i = 1; i <= 11; i += 1)
            {
                wpnum = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
                bubble = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bonus_1to41, obs[wpnum].transform.position, UnityEngine.Quaternion.identity);
                bubble.transform.name = bnum.ToString();
                bubble.GetComponent<UnityEngine.TextMesh>().text = bnum.ToString();
                // DestroyImmediate is needed here because Destroy only takes effect at the end of
                // the frame. The FindGameObjectsWithTag call just below would otherwise still
                // return the used waypoint.
                UnityEngine.Object.DestroyImmediate(obs[wpnum].gameObject);
                obs = UnityEngine.GameObject.FindGameObjectsWithTag("wp1to41");
                bnum++;
            }
        }
        // The _1to21 object is removed in every mode, after any bubbles have already taken their
        // positions from its waypoints.
        UnityEngine.GameObject wp1to20 = UnityEngine.GameObject.Find("_1to21");
        UnityEngine.Object.Destroy(wp1to20);
        // Only modes 0, 2 and 5 get point bonuses. Each wp100p, wp500p and wp5000p placeholder is
        // replaced by the matching prefab at the same position and rotation, named after its kind
        // and added to the spin list. num_bonuses counts all three kinds together.
        if ((GameManager.gameModeNum == 0 || GameManager.gameModeNum == 5 || GameManager.gameModeNum == 2))
        {
            UnityEngine.GameObject[] bonuses100p = UnityEngine.GameObject.FindGameObjectsWithTag("wp100p");
            GameManager.num_bonuses = UnityScript.Lang.Extensions.get_length(bonuses100p);
            System.Collections.IEnumerator bonuses100p_enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bonuses100p);
            while (bonuses100p_enumerator.MoveNext())
            {
                UnityEngine.GameObject bon100p = (UnityEngine.GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(bonuses100p_enumerator.Current, typeof(UnityEngine.GameObject));
                UnityEngine.Object bonus = UnityEngine.Object.Instantiate(bonus_100p, bon100p.transform.position, bon100p.transform.rotation);
                bonus.name = "bonus_100p";
                bonusestospin.Add(bonus);
                UnityEngine.Object.Destroy(bon100p);
            }
            UnityEngine.GameObject[] bonuses500p = UnityEngine.GameObject.FindGameObjectsWithTag("wp500p");
            GameManager.num_bonuses = (GameManager.num_bonuses + UnityScript.Lang.Extensions.get_length(bonuses500p));
            UnityEngine.GameObject bon500p;
            System.Collections.IEnumerator bonuses500p_enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bonuses500p);
            while (bonuses500p_enumerator.MoveNext())
            {
                bon500p = (UnityEngine.GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(bonuses500p_enumerator.Current, typeof(UnityEngine.GameObject));
                UnityEngine.Object bonus = UnityEngine.Object.Instantiate(bonus_500p, bon500p.transform.position, bon500p.transform.rotation);
                bonus.name = "bonus_500p";
                bonusestospin.Add(bonus);
                UnityEngine.Object.Destroy(bon500p);
            }
            UnityEngine.GameObject[] bonuses5000p = UnityEngine.GameObject.FindGameObjectsWithTag("wp5000p");
            GameManager.num_bonuses = (GameManager.num_bonuses + UnityScript.Lang.Extensions.get_length(bonuses5000p));
            UnityEngine.GameObject bon5000p;
            System.Collections.IEnumerator bonuses5000p_enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(bonuses5000p);
            while (bonuses5000p_enumerator.MoveNext())
            {
                bon5000p = (UnityEngine.GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(bonuses5000p_enumerator.Current, typeof(UnityEngine.GameObject));
                UnityEngine.Object bonus = UnityEngine.Object.Instantiate(bonus_5000p, bon5000p.transform.position, bon5000p.transform.rotation);
                bonus.name = "bonus_5000p";
                bonusestospin.Add(bonus);
                UnityEngine.Object.Destroy(bon5000p);
            }
        }
        // A fifth of the bonuses, rounded down by integer division, is taken off the count needed.
        // With 23 bonuses, bonusCut is 4 and num_bonuses becomes 19. In modes where no bonuses
        // were placed, the count is 0 either way.
        int bonusCut = GameManager.num_bonuses / 5;
        GameManager.num_bonuses = (GameManager.num_bonuses - bonusCut);
        int maxSpawn = 99;
        // The level must contain at least one spawn-tagged object. Random.Range with int arguments
        // never returns its upper bound, so spawn_choice is always a valid index into spawns.
        UnityEngine.GameObject[] spawns = UnityEngine.GameObject.FindGameObjectsWithTag("spawn");
        maxSpawn = UnityScript.Lang.Extensions.get_length(spawns);
        int spawn_choice = UnityEngine.Random.Range(0, maxSpawn);
        while (spawn_choice == maxSpawn)
        {
            spawn_choice = UnityEngine.Random.Range(0, maxSpawn);
        }
        // The prefab is loaded by name from Resources/cars, then placed at the chosen spawn with
        // that spawn's rotation and renamed "Car".
        UnityEngine.GameObject carPref = (UnityEngine.GameObject)UnityEngine.Resources.Load("cars/" + carNames[GameManager.car_choice]);
        car = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(carPref, spawns[spawn_choice].transform.position, spawns[spawn_choice].transform.rotation);
        car.name = "Car";
        carTransform = car.transform;
        // Car and camera are linked in both directions. The car logic gets this timer and the
        // follow camera, and the camera gets the car's transform, logic and its four anchor
        // points.
        cLogic = (Car)car.gameObject.GetComponent("Car");
        cLogic.gTimer = this;
        cLogic.camMAIN = follow;
        follow.target = carTransform;
        follow.carLogic = cLogic;
        follow.targetPOV = cLogic.camPOV;
        follow.targetCam = cLogic.camTARGET;
        follow.targetFollow = cLogic.camFollow;
        follow.targetLook = cLogic.camLook;
        // Vector3 is a struct, so transform.position returns a copy. Each axis is changed on the
        // copy and written back, which puts the camera over the car's x and z and 20 units above
        // it.
        UnityEngine.Vector3 camV3 = follow.transform.position;
        camV3.x = car.transform.position.x;
        follow.transform.position = camV3;
        camV3 = follow.transform.position;
        camV3.z = car.transform.position.z;
        follow.transform.position = camV3;
        camV3 = follow.transform.position;
        camV3.y = car.transform.position.y + 20;
        follow.transform.position = camV3;
        // When a camera collider is set, collisions between it and every collider on the car are
        // ignored, so the camera never pushes against the car it follows.
        if (camCollider)
        {
            System.Collections.IEnumerator carColliders = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(car.gameObject.GetComponentsInChildren(typeof(UnityEngine.Collider)));
            while (carColliders.MoveNext())
            {
                UnityEngine.Collider col = (UnityEngine.Collider)Boo.Lang.Runtime.RuntimeServices.Coerce(carColliders.Current, typeof(UnityEngine.Collider));
                UnityEngine.Physics.IgnoreCollision(camCollider, col);
                UnityScript.Lang.UnityRuntimeServices.Update(carColliders, col);
            }
        }
        car.rigidbody.velocity = UnityEngine.Vector3.zero;
        // The car prefab must have a child named Mirror; Find returns null otherwise, and reading
        // gameObject from that null fails here.
        rev_mirror = carTransform.Find("Mirror").gameObject;
        // These coroutines run for the rest of the scene. Start itself then yields on
        // countdown_go, so Start finishes only when the countdown does.
        StartCoroutine_Auto(Caroutofbounds());
        StartCoroutine_Auto(hardtoreach());
        StartCoroutine_Auto(doFader("IN"));
        GameManager.instance.GPC.StartCoroutine_Auto(GameManager.instance.GPC.showGamepad(GameManager.opt_gamepad));
        yield return StartCoroutine_Auto(countdown_go());
    }
    /// <summary>
    /// Checks once per second whether the car has fallen below y = -50. If so it adds a bonus,
    /// shows the outofarena banner for two seconds, and then respawns the car with a particle
    /// effect at its new place.
    /// </summary>
    public virtual System.Collections.IEnumerator Caroutofbounds()
    {
        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(1);
            // Unity objects test false once destroyed, so the check is skipped if the car is gone.
            if (car)
            {
                // With the one-second poll, a car falling at 30 units per second could reach about
                // y = -80 before the drop is noticed. Each fall adds 7500 to genScore and 1 to
                // outofarena_num.
                if (carTransform.position.y < -50)
                {
                    GameManager.instance.playMenuSound("FanFare");
                    GameManager.genScore += 7500;
                    GameManager.outofarena_num++;
                    outofbounds = true;
                    // outofbounds stays true for this wait, which keeps the outofarena banner on
                    // screen. The car is still falling until reSpawnCar runs.
                    yield return new UnityEngine.WaitForSeconds(2);
                    reSpawnCar();
                    // The teleport particle is created after the respawn, so it appears at the new
                    // spawn point.
                    UnityEngine.Object.Instantiate(teleport_particle, carTransform.position, UnityEngine.Quaternion.identity);
                    outofbounds = false;
                }
            }
        }
    }
    /// <summary>
    /// Moves the car to a random spawn-tagged point, stops its velocity and sets its rotation to
    /// identity. Unlike the spawn in Start, the spawn point's own rotation is not used. At least
    /// one spawn must exist.
    /// </summary>
    public virtual void reSpawnCar()
    {
        UnityEngine.GameObject[] spawns = UnityEngine.GameObject.FindGameObjectsWithTag("spawn");
        int spawn = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(spawns));
        car.rigidbody.velocity = UnityEngine.Vector3.zero;
        carTransform.rotation = UnityEngine.Quaternion.identity;
        carTransform.position = spawns[spawn].transform.position;
    }
    /// <summary>
    /// Polls GameManager.hardtoreach once per second. When the flag is set, it plays the fanfare
    /// and leaves the flag on for two seconds, so OnGUI shows the hardtoreach banner, then clears
    /// it. A flag set just after a poll can wait up to a second.
    /// </summary>
    public virtual System.Collections.IEnumerator hardtoreach()
    {
        while (true)
        {
            if (GameManager.hardtoreach)
            {
                GameManager.instance.playMenuSound("FanFare");
                yield return new UnityEngine.WaitForSeconds(2);
                GameManager.hardtoreach = false;
            }
            else
            {
                yield return new UnityEngine.WaitForSeconds(1);
            }
        }
    }
    /// <summary>
    /// Replaces every teleportspawner-tagged object with an instance of the teleport prefab at the
    /// same position and rotation. They are named myTeleport_0, myTeleport_1 and so on, and
    /// GameManager.numTeleports is set to how many there were.
    /// </summary>
    public virtual void spawnTeleports()
    {
        UnityEngine.GameObject[] spawn = UnityEngine.GameObject.FindGameObjectsWithTag("teleportspawner");
        int n = 0;
        UnityEngine.Transform aTeleport = null;
        for (int i = 0; i < spawn.Length; i++)
        {
            aTeleport = (UnityEngine.Transform)UnityEngine.Object.Instantiate(teleport, spawn[i].transform.position, spawn[i].transform.rotation);
            aTeleport.name = "myTeleport_" + n;
            n++;
            // Destroy takes effect at the end of the frame. That is fine here, because the array
            // was fetched once before the loop.
            UnityEngine.Object.Destroy(spawn[i].gameObject);
        }
        GameManager.numTeleports = UnityScript.Lang.Extensions.get_length(spawn);
    }
    /// <summary>
    /// Runs every frame. Escape and time-scale syncing work even during the countdown, while
    /// everything else waits for GameManager.can_start.
    /// </summary>
    public virtual void Update()
    {
        // This keeps the engine's time scale in step with tscale. Any other code that writes
        // Time.timeScale directly is overridden on the next frame.
        if (tscale != UnityEngine.Time.timeScale)
        {
            UnityEngine.Time.timeScale = tscale;
        }
        // Escape or the gamepad EXIT button ends the round. Before the countdown finishes, it
        // loads the title scene at once. After it, the round ends through the Waiting fade.
        if ((UnityEngine.Input.GetKeyDown("escape") || (GameManager.opt_gamepad && GamepadController.StateButtonDown("EXIT"))))
        {
            // A free-play round with a positive score plays the high-score sound and keeps its
            // score. Every other exit plays the escape sound.
            if ((GameManager.gameModeNum == 0 && !(GameManager.genScore <= 0)))
            {
                GameManager.instance.playMenuSound("HighScore");
            }
            else
            {
                GameManager.instance.playMenuSound("ESC");
            }
            // Music goes back to the player's chosen volume, since the countdown and playSound may
            // have lowered it.
            GameManager.instance.music_volume(GameManager.opt_volume);
            // Leaving fades on game time, so it lets a pause's time run again.
            if (GameManager.pausing) tscale = 1;
            if (!(GameManager.can_start))
            {
                GameManager.gameRunning = false;
                UnityEngine.Application.LoadLevel("_Title");
            }
            else
            {
                // Free play with a score above 0 counts as finished: did_quit is false (showing
                // well_done) and Waiting records scores. Otherwise did_quit is true, gameRunning
                // turns off, and the fade shows game_cancelled.
                if ((GameManager.gameModeNum == 0 && !(GameManager.genScore <= 0)))
                {
                    did_quit = false;
                    if (fadeOk)
                    {
                        StartCoroutine_Auto(Waiting(2, "_Scores"));
                    }
                }
                else
                {
                    did_quit = true;
                    GameManager.gameRunning = false;
                    if (fadeOk)
                    {
                        StartCoroutine_Auto(Waiting(2, "_Title"));
                    }
                }
            }
        }
        if (GameManager.can_start)
        {
            // Pause toggles between time scale 0 and 1. Both Time.timeScale and tscale are
            // written, so the change takes effect this frame and the sync above keeps it.
            if ((UnityEngine.Input.GetButtonDown("Pause") || (GameManager.opt_gamepad && GamepadController.StateButtonDown("PAUSE"))))
            {
                GameManager.instance.playMenuSound("Switch");
                if (GameManager.pausing)
                {
                    GameManager.pausing = false;
                    UnityEngine.Time.timeScale = tscale = 1;
                }
                else
                {
                    GameManager.pausing = true;
                    UnityEngine.Time.timeScale = tscale = 0;
                }
            }
            if (UnityEngine.Input.GetButtonDown("Screengrab"))
            {
                GameManager.instance.playMenuSound("Camera");
                // Time.time is put into the file name, so screenshots taken at different moments
                // get different names.
                UnityEngine.Application.CaptureScreenshot("StuntMANIA Screenshot " + UnityEngine.Time.time + ".png");
            }
            // While paused, no spinning, slow motion, toggles or timer changes happen. The round
            // clock stops both here and through the time scale of 0.
            if (!(GameManager.pausing))
            {
                // Spins only on every spinModulator-th frame. For example, at 60 fps with
                // modulator 4, every fourth frame turns each bonus by 1/60 × 4 × 50, about 3.3
                // degrees, on the x and z axes. That averages 50 degrees per second, the same as
                // modulator 2 would give.
                if (UnityEngine.Time.frameCount % spinModulator == 0)
                {
                    for (int i = 0; i < bonusestospin.Count; i++)
                    {
                        // The property lookup and Rotate call go through the UnityScript runtime,
                        // because the list holds untyped objects.
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bonusestospin[i], null))
                        {
                            bonusestospin.RemoveAt(i);
                        }
                        else
                        {
                            UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(bonusestospin[i], "transform"), "Rotate", new object[] {new UnityEngine.Vector3(1, 0, 1)
                            * UnityEngine.Time.deltaTime * spinModulator * 50}, typeof(UnityEngine.MonoBehaviour));
                        }
                    }
                }
                // Holding Slowmo sets tscale to 0.2. The slow-motion clip starts only if sound
                // effects are allowed and the audio source is not already playing.
                if ((UnityEngine.Input.GetButton("Slowmo") || (GameManager.opt_gamepad && GamepadController.StateButton("SLOWMO"))))
                {
                    if (GameManager.instance.can_sfx() && !audio.isPlaying)
                    {
                        audio.clip = audio_slowmo;
                        audio.Play();
                    }
                    tscale = 0.2f;
                }
                else
                {
                    // On release, normal speed returns and this object's audio source is stopped.
                    // This runs only when tscale is not 1, so it happens once per release rather
                    // than every frame.
                    if (tscale != 1)
                    {
                        audio.Stop();
                        tscale = 1;
                    }
                }
                // The F key toggles the FPS display and saves the choice in PlayerPrefs as 1 or 0.
                if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F))
                {
                    GameManager.instance.playMenuSound("Switch");
                    GameManager.opt_fps = !GameManager.opt_fps;
                    UnityEngine.PlayerPrefs.SetInt("opt_fps", GameManager.opt_fps ? 1 : 0);
                }
                // The camera change runs as a coroutine on the follow camera, not on this object.
                if ((UnityEngine.Input.GetButtonDown("Change Camera") || (GameManager.opt_gamepad && GamepadController.StateButtonDown("TOGGLECAM"))))
                {
                    follow.StartCoroutine_Auto(follow.changeCamera());
                }
                // The mirror option cycles 0, 1, 2, 3 and back to 0, and is saved in PlayerPrefs.
                // For example, 3 goes to 4, which wraps to 0 and hides the mirror. Any value above
                // 0 makes sure the mirror object is active.
                if (UnityEngine.Input.GetButtonDown("rearViewmirror"))
                {
                    GameManager.instance.playMenuSound("Switch");
                    GameManager.opt_mirror++;
                    if (GameManager.opt_mirror > 3)
                    {
                        GameManager.opt_mirror = 0;
                    }
                    UnityEngine.PlayerPrefs.SetInt("opt_mirror", GameManager.opt_mirror);
                    if ((GameManager.opt_mirror == 0 && rev_mirror.active))
                    {
                        rev_mirror.SetActiveRecursively(false);
                    }
                    else
                    {
                        if ((GameManager.opt_mirror > 0 && !rev_mirror.active))
                        {
                            rev_mirror.SetActiveRecursively(true);
                        }
                    }
                }
                // The speedometer value is myRM scaled by 3.6 and clamped to 0 to 100. A myRM of
                // 20 gives 72, and 30 gives 108, which is clamped to 100.
                GameManager.speedoRPM = UnityEngine.Mathf.Clamp(cLogic.myRM * 3.6f, 0, 100);
                // Mode 5 counts down from gameTime. Modes 1 to 4 count up until their goal is met,
                // then round the time. Mode 0 just counts up.
                if (GameManager.gameModeNum == 5)
                {
                    // When the countdown reaches zero, the round ends through Waiting with the
                    // high-score sound. fadeOk stops this from starting again on later frames.
                    if (GameManager.gameTimer <= 0)
                    {
                        if (fadeOk)
                        {
                            StartCoroutine_Auto(Waiting(2, "_Scores"));
                            GameManager.instance.playMenuSound("HighScore");
                        }
                    }
                    else
                    {
                        GameManager.gameTimer -= UnityEngine.Time.deltaTime;
                        // The beep plays once, on the frame the timer drops below 60, and again below 30.
                        if (GameManager.gameTimer < 60 && GameManager.gameTimer + UnityEngine.Time.deltaTime >= 60 && GameManager.instance.can_sfx())
                        {
                            audio.PlayOneShot(audio_countdown_beep);
                        }
                        if (GameManager.gameTimer < 30 && GameManager.gameTimer + UnityEngine.Time.deltaTime >= 30 && GameManager.instance.can_sfx())
                        {
                            audio.PlayOneShot(audio_countdown_beep);
                        }
                        // The ten-second warning goes through playSound, which lowers the music
                        // while the clip plays.
                        if (GameManager.gameTimer < 10 && GameManager.gameTimer + UnityEngine.Time.deltaTime >= 10 && GameManager.instance.can_sfx())
                        {
                            StartCoroutine_Auto(playSound(audio_a10sec));
                        }
                    }
                }
                else
                {
                    // Mode 2 ends once num_bonuses, the count left after the one-fifth cut in
                    // Start, drops below 1.
                    if (GameManager.gameModeNum == 2)
                    {
                        if (GameManager.num_bonuses < 1)
                        {
                            if (fadeOk)
                            {
                                StartCoroutine_Auto(Waiting(2, "_Scores"));
                                // The final time is rounded to tenths. For example, 42.37 becomes
                                // 423.7, rounds to 424, and ends as 42.4.
                                GameManager.gameTimer = UnityEngine.Mathf.Round(GameManager.gameTimer * 10) / 10;
                                GameManager.instance.playMenuSound("HighScore");
                            }
                        }
                        else
                        {
                            GameManager.gameTimer += UnityEngine.Time.deltaTime;
                        }
                    }
                    else
                    {
                        // Mode 1 starts speedScore at 100000 in Start and ends once it falls below
                        // 1.
                        if (GameManager.gameModeNum == 1)
                        {
                            if (GameManager.speedScore < 1)
                            {
                                if (fadeOk)
                                {
                                    GameManager.gameTimer = UnityEngine.Mathf.Round(GameManager.gameTimer * 10) / 10;
                                    StartCoroutine_Auto(Waiting(2, "_Scores"));
                                    GameManager.instance.playMenuSound("HighScore");
                                }
                            }
                            else
                            {
                                GameManager.gameTimer += UnityEngine.Time.deltaTime;
                            }
                        }
                        else
                        {
                            // Mode 3 ends when bubbleCount reaches exactly 11, the number of
                            // bubbles Start placed.
                            if (GameManager.gameModeNum == 3)
                            {
                                if (GameManager.bubbleCount == 11)
                                {
                                    if (fadeOk)
                                    {
                                        GameManager.gameTimer = UnityEngine.Mathf.Round(GameManager.gameTimer * 10) / 10;
                                        StartCoroutine_Auto(Waiting(2, "_Scores"));
                                        GameManager.instance.playMenuSound("HighScore");
                                    }
                                }
                                else
                                {
                                    GameManager.gameTimer += UnityEngine.Time.deltaTime;
                                }
                            }
                            else
                            {
                                // Mode 4 ends only when all three trick counters pass their limits
                                // together: superSpin at least 20, hangTime at least 10 and
                                // Wheelie at least 10.
                                if (GameManager.gameModeNum == 4)
                                {
                                    if ((GameManager.superSpin > 19 && GameManager.hangTime > 9 && GameManager.Wheelie > 9))
                                    {
                                        if (fadeOk)
                                        {
                                            GameManager.gameTimer = UnityEngine.Mathf.Round(GameManager.gameTimer * 10) / 10;
                                            StartCoroutine_Auto(Waiting(2, "_Scores"));
                                            GameManager.instance.playMenuSound("HighScore");
                                        }
                                    }
                                    else
                                    {
                                        GameManager.gameTimer += UnityEngine.Time.deltaTime;
                                    }
                                }
                                else
                                {
                                    // Free play only counts up. It has no end condition here, so
                                    // it ends only through the escape path.
                                    if (GameManager.gameModeNum == 0)
                                    {
                                        GameManager.gameTimer += UnityEngine.Time.deltaTime;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Places one each of nitro, mirror, superjump, teleport, gravity and slider power-ups on
    /// different random powerup-tagged spots. Each one is named, added to the spin list, and its
    /// spot is destroyed at once, so the next search cannot return it. The level needs at least six
    /// such spots.
    /// </summary>
    public virtual void fill_powerup_places()
    {
        UnityEngine.GameObject[] obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        int an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        // For example, with 8 spots, an index from 0 to 7 is picked. After DestroyImmediate the
        // next search finds 7, and so on down to 3 for the slider.
        UnityEngine.Object powerup = UnityEngine.Object.Instantiate(bon_nitro, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_nitro";
        bonusestospin.Add(powerup);
        UnityEngine.Object.DestroyImmediate(obs[an]);
        obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        powerup = UnityEngine.Object.Instantiate(bon_mirror, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_mirror";
        bonusestospin.Add(powerup);
        UnityEngine.Object.DestroyImmediate(obs[an]);
        obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        powerup = UnityEngine.Object.Instantiate(bon_superjump, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_superjump";
        bonusestospin.Add(powerup);
        UnityEngine.Object.DestroyImmediate(obs[an]);
        obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        powerup = UnityEngine.Object.Instantiate(bon_teleport, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_teleport";
        bonusestospin.Add(powerup);
        UnityEngine.Object.DestroyImmediate(obs[an]);
        obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        powerup = UnityEngine.Object.Instantiate(bon_gravity, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_gravity";
        bonusestospin.Add(powerup);
        UnityEngine.Object.DestroyImmediate(obs[an]);
        obs = UnityEngine.GameObject.FindGameObjectsWithTag("powerup");
        an = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(obs));
        // The slider's spot is not destroyed on its own. The last step destroys the object named
        // _Powerups, and Destroy takes effect at the end of the frame.
        powerup = UnityEngine.Object.Instantiate(bon_slider, obs[an].transform.position, obs[an].transform.rotation);
        powerup.name = "bonus_slider";
        bonusestospin.Add(powerup);
        UnityEngine.GameObject powerups = UnityEngine.GameObject.Find("_Powerups");
        UnityEngine.Object.Destroy(powerups);
    }
    /// <summary>
    /// Plays a clip on this object's audio source with the music lowered to 0.22. It waits one
    /// frame at a time until the source stops, then restores the player's music volume.
    /// </summary>
    public virtual System.Collections.IEnumerator playSound(object clip)
    {
        audio.clip = (UnityEngine.AudioClip)Boo.Lang.Runtime.RuntimeServices.Coerce(clip, typeof(UnityEngine.AudioClip));
        GameManager.instance.music_volume(0.22f);
        audio.Play();
        while (audio.isPlaying)
        {
            yield return null;
        }
        GameManager.instance.music_volume(GameManager.opt_volume);
    }
    /// <summary>
    /// Runs for each GUI event. Draw order decides what lies on top: countdown, pause image,
    /// power-up popups, fall banners, and last the fade box with its label over everything.
    /// </summary>
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = GameManager.instance.mySkin;
        UnityEngine.GUI.depth = 1;
        // During the countdown, the screen is darkened at half alpha and the current countdown
        // image is drawn, 256 pixels square, in the middle.
        if ((0 < countdown) && (countdown < 5) && countdownBack != null)
        {
            UnityEngine.Color color = UnityEngine.GUI.color;
            color.a = 0.5f;
            UnityEngine.GUI.color = color;
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
            color = UnityEngine.GUI.color;
            color.a = 1;
            UnityEngine.GUI.color = color;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenWidthHalf - 128, screenHeightHalf - 128, 256, 256), countdownBack);
            // Record type, score and holder are drawn only when Start found a record, at three
            // alpha of 0.75. Their offsets place them above and below the middle of the countdown
            // image.
            if ((countdown_score != "Not Set Yet"))
            {
                color = UnityEngine.GUI.color;
                color.a = 0.75f;
                UnityEngine.GUI.color = color;
                UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 128, screenHeightHalf - 104, 256, 20), countdown_type, "interface_values_small");
                UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 128, screenHeightHalf - 82, 256, 20), countdown_score, "interface_values");
                UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 128, screenHeightHalf + 67, 256, 20), countdown_name, "interface_values");
            }
        }
        // The 640 by 480 pause image is centred. It is drawn whenever paused, including over the
        // countdown.
        if (GameManager.pausing)
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(screenWidthHalf - 320, screenHeightHalf - 240, 640, 480), pause_gui);
        }
        // Power-up popups appear only while showMessages is on. Each sets its own show flag, and
        // clearing that flag closes the popup.
        if (GameManager.showMessages)
        {
            // The slider popup is checked on its own. The nitro, gravity, mirror, superjump and
            // teleport popups form an else chain below, so only the first of those that is set is
            // drawn, but it can be drawn together with the slider popup.
            if (GameManager.showSlider)
            {
                UnityEngine.Color color = UnityEngine.GUI.color;
                color.a = 0.5f;
                UnityEngine.GUI.color = color;
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                color = UnityEngine.GUI.color;
                color.a = 1;
                UnityEngine.GUI.color = color;
                UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                UnityEngine.GUILayout.BeginVertical();
                UnityEngine.GUILayout.Space(5);
                UnityEngine.GUILayout.BeginHorizontal();
                UnityEngine.GUILayout.Label(p_Slider, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                UnityEngine.GUILayout.BeginVertical();
                UnityEngine.GUILayout.Label("MEGA DRIFT Power-Up", "labelheaderFirst");
                UnityEngine.GUILayout.Label("Congratulations on collecting the MEGA DRIFT Power-Up.\n\nYou will now see the Mega Drift Icon on the left of your game interface.");
                UnityEngine.GUILayout.Label("Use your arrow keys while mid-air to get even more Drift!");
                UnityEngine.GUILayout.EndVertical();
                UnityEngine.GUILayout.Space(10);
                UnityEngine.GUILayout.EndHorizontal();
                UnityEngine.GUILayout.FlexibleSpace();
                UnityEngine.GUILayout.BeginHorizontal();
                UnityEngine.GUILayout.FlexibleSpace();
                // With a gamepad, the label looks like a button, and the popup closes on any GUI
                // event while BRAKE is held, not only when it is first pressed.
                if (GameManager.opt_gamepad)
                {
                    UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                    if (GamepadController.StateButton("BRAKE"))
                    {
                        GameManager.instance.playMenuSound("Normal");
                        GameManager.showSlider = false;
                    }
                }
                else
                {
                    // With keyboard and mouse, the popup closes on a button click or on the key-up
                    // event of Enter.
                    if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                    {
                        GameManager.instance.playMenuSound("Normal");
                        GameManager.showSlider = false;
                    }
                }
                UnityEngine.GUILayout.FlexibleSpace();
                UnityEngine.GUILayout.EndHorizontal();
                UnityEngine.GUILayout.Space(10);
                UnityEngine.GUILayout.EndVertical();
                UnityEngine.GUILayout.EndArea();
            }
            // Nitro comes first in the chain, so while showNitro stays set, the gravity, mirror,
            // superjump and teleport popups wait.
            if (GameManager.showNitro)
            {
                UnityEngine.Color color = UnityEngine.GUI.color;
                color.a = 0.5f;
                UnityEngine.GUI.color = color;
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                color = UnityEngine.GUI.color;
                color.a = 1;
                UnityEngine.GUI.color = color;
                UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                UnityEngine.GUILayout.BeginVertical();
                UnityEngine.GUILayout.Space(5);
                UnityEngine.GUILayout.BeginHorizontal();
                UnityEngine.GUILayout.Label(p_Nitro, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                UnityEngine.GUILayout.BeginVertical();
                UnityEngine.GUILayout.Label("NITRO Power-Up", "labelheaderFirst");
                UnityEngine.GUILayout.Label("Congratulations on collecting the NITRO Power-Up.\n\nYou will now see the Nitro Icon on the left of your game interface.");
                UnityEngine.GUILayout.Label("Hold down the N key to use your Nitro. It will deplete but it re-fills slowly, so you can keep using it the entire game.");
                UnityEngine.GUILayout.EndVertical();
                UnityEngine.GUILayout.Space(10);
                UnityEngine.GUILayout.EndHorizontal();
                UnityEngine.GUILayout.FlexibleSpace();
                UnityEngine.GUILayout.BeginHorizontal();
                UnityEngine.GUILayout.FlexibleSpace();
                if (GameManager.opt_gamepad)
                {
                    UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                    if (GamepadController.StateButton("BRAKE"))
                    {
                        GameManager.instance.playMenuSound("Normal");
                        GameManager.showNitro = false;
                    }
                }
                else
                {
                    if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                    {
                        GameManager.instance.playMenuSound("Normal");
                        GameManager.showNitro = false;
                    }
                }
                UnityEngine.GUILayout.FlexibleSpace();
                UnityEngine.GUILayout.EndHorizontal();
                UnityEngine.GUILayout.Space(10);
                UnityEngine.GUILayout.EndVertical();
                UnityEngine.GUILayout.EndArea();
            }
            else
            {
                // Gravity is reached only when showNitro is off. It uses the same 400 by 250 box,
                // darkened background and close controls as the other popups.
                if (GameManager.showGravity)
                {
                    UnityEngine.Color color = UnityEngine.GUI.color;
                    color.a = 0.5f;
                    UnityEngine.GUI.color = color;
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                    color = UnityEngine.GUI.color;
                    color.a = 1;
                    UnityEngine.GUI.color = color;
                    UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                    UnityEngine.GUILayout.BeginVertical();
                    UnityEngine.GUILayout.Space(5);
                    UnityEngine.GUILayout.BeginHorizontal();
                    UnityEngine.GUILayout.Label(p_Gravity, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                    UnityEngine.GUILayout.BeginVertical();
                    UnityEngine.GUILayout.Label("GRAVITY Power-Up", "labelheaderFirst");
                    UnityEngine.GUILayout.Label("Congratulations on collecting the GRAVITY Power-Up.\n\nYou will now see the Gravity Icon on the left of your game interface.");
                    UnityEngine.GUILayout.Label("Gravity has now been decreased to give you more air-time and help you jump higher!");
                    UnityEngine.GUILayout.EndVertical();
                    UnityEngine.GUILayout.Space(10);
                    UnityEngine.GUILayout.EndHorizontal();
                    UnityEngine.GUILayout.FlexibleSpace();
                    UnityEngine.GUILayout.BeginHorizontal();
                    UnityEngine.GUILayout.FlexibleSpace();
                    if (GameManager.opt_gamepad)
                    {
                        UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                        if (GamepadController.StateButton("BRAKE"))
                        {
                            GameManager.instance.playMenuSound("Normal");
                            GameManager.showGravity = false;
                        }
                    }
                    else
                    {
                        if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                        {
                            GameManager.instance.playMenuSound("Normal");
                            GameManager.showGravity = false;
                        }
                    }
                    UnityEngine.GUILayout.FlexibleSpace();
                    UnityEngine.GUILayout.EndHorizontal();
                    UnityEngine.GUILayout.Space(10);
                    UnityEngine.GUILayout.EndVertical();
                    UnityEngine.GUILayout.EndArea();
                }
                else
                {
                    // Mirror is reached only when neither nitro nor gravity is showing.
                    if (GameManager.showMirror)
                    {
                        UnityEngine.Color color = UnityEngine.GUI.color;
                        color.a = 0.5f;
                        UnityEngine.GUI.color = color;
                        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                        color = UnityEngine.GUI.color;
                        color.a = 1;
                        UnityEngine.GUI.color = color;
                        UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.Space(5);
                        UnityEngine.GUILayout.BeginHorizontal();
                        UnityEngine.GUILayout.Label(p_Mirror, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.Label("MIRROR Power-Up", "labelheaderFirst");
                        UnityEngine.GUILayout.Label("Congratulations on collecting the MIRROR Power-Up.\n\nYou will now see the Mirror Icon on the left of your game interface.");
                        UnityEngine.GUILayout.Label("Press the M key to instantly flip your car's direction 180 degrees.");
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.Space(10);
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.FlexibleSpace();
                        UnityEngine.GUILayout.BeginHorizontal();
                        UnityEngine.GUILayout.FlexibleSpace();
                        if (GameManager.opt_gamepad)
                        {
                            UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                            if (GamepadController.StateButton("BRAKE"))
                            {
                                GameManager.instance.playMenuSound("Normal");
                                GameManager.showMirror = false;
                            }
                        }
                        else
                        {
                            if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                            {
                                GameManager.instance.playMenuSound("Normal");
                                GameManager.showMirror = false;
                            }
                        }
                        UnityEngine.GUILayout.FlexibleSpace();
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.Space(10);
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.EndArea();
                    }
                    else
                    {
                        // Superjump comes fourth in the chain, after nitro, gravity and mirror.
                        if (GameManager.showSuperjump)
                        {
                            UnityEngine.Color color = UnityEngine.GUI.color;
                            color.a = 0.5f;
                            UnityEngine.GUI.color = color;
                            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                            color = UnityEngine.GUI.color;
                            color.a = 1;
                            UnityEngine.GUI.color = color;
                            UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                            UnityEngine.GUILayout.BeginVertical();
                            UnityEngine.GUILayout.Space(5);
                            UnityEngine.GUILayout.BeginHorizontal();
                            UnityEngine.GUILayout.Label(p_Superjump, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                            UnityEngine.GUILayout.BeginVertical();
                            UnityEngine.GUILayout.Label("SUPER JUMP Power-Up", "labelheaderFirst");
                            UnityEngine.GUILayout.Label("Congratulations on collecting the SUPER JUMP Power-Up.\n\nYou will now see the Super Jump Icon on the left of your game interface.");
                            UnityEngine.GUILayout.Label("You are now able to jump much higher, allowing you to travel further when flying off ramps and loops.");
                            UnityEngine.GUILayout.EndVertical();
                            UnityEngine.GUILayout.Space(10);
                            UnityEngine.GUILayout.EndHorizontal();
                            UnityEngine.GUILayout.FlexibleSpace();
                            UnityEngine.GUILayout.BeginHorizontal();
                            UnityEngine.GUILayout.FlexibleSpace();
                            if (GameManager.opt_gamepad)
                            {
                                UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                                if (GamepadController.StateButton("BRAKE"))
                                {
                                    GameManager.instance.playMenuSound("Normal");
                                    GameManager.showSuperjump = false;
                                }
                            }
                            else
                            {
                                if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                                {
                                    GameManager.instance.playMenuSound("Normal");
                                    GameManager.showSuperjump = false;
                                }
                            }
                            UnityEngine.GUILayout.FlexibleSpace();
                            UnityEngine.GUILayout.EndHorizontal();
                            UnityEngine.GUILayout.Space(10);
                            UnityEngine.GUILayout.EndVertical();
                            UnityEngine.GUILayout.EndArea();
                        }
                        else
                        {
                            // Teleport comes last in the chain and is drawn only when none of the
                            // four before it is showing.
                            if (GameManager.showTeleport)
                            {
                                UnityEngine.Color color = UnityEngine.GUI.color;
                                color.a = 0.5f;
                                UnityEngine.GUI.color = color;
                                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
                                color = UnityEngine.GUI.color;
                                color.a = 1;
                                UnityEngine.GUI.color = color;
                                UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(screenWidthHalf - 200, screenHeightHalf - 120, 400, 250), string.Empty, "SM_BOX_SMALL_Y");
                                UnityEngine.GUILayout.BeginVertical();
                                UnityEngine.GUILayout.Space(5);
                                UnityEngine.GUILayout.BeginHorizontal();
                                UnityEngine.GUILayout.Label(p_Teleport, new [] {UnityEngine.GUILayout.Width(64), UnityEngine.GUILayout.Height(64)});
                                UnityEngine.GUILayout.BeginVertical();
                                UnityEngine.GUILayout.Label("TELEPORT Power-Up", "labelheaderFirst");
                                UnityEngine.GUILayout.Label("Congratulations on collecting the TELEPORT Power-Up.\n\nYou will now see the Teleport Icon on the left of your game interface.");
                                UnityEngine.GUILayout.Label("There are now teleports placed within this level that you can drive into and be teleported to another random teleport gate.");
                                UnityEngine.GUILayout.EndVertical();
                                UnityEngine.GUILayout.Space(10);
                                UnityEngine.GUILayout.EndHorizontal();
                                UnityEngine.GUILayout.FlexibleSpace();
                                UnityEngine.GUILayout.BeginHorizontal();
                                UnityEngine.GUILayout.FlexibleSpace();
                                if (GameManager.opt_gamepad)
                                {
                                    UnityEngine.GUILayout.Label("CLICK [BRAKE] TO CLOSE", "BUTTON", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)});
                                    if (GamepadController.StateButton("BRAKE"))
                                    {
                                        GameManager.instance.playMenuSound("Normal");
                                        GameManager.showTeleport = false;
                                    }
                                }
                                else
                                {
                                    if (UnityEngine.GUILayout.Button("CLICK THIS OR PRESS ENTER TO CLOSE", new [] {UnityEngine.GUILayout.Width(300), UnityEngine.GUILayout.Height(26)}) || (UnityEngine.Event.current.keyCode == UnityEngine.KeyCode.Return && UnityEngine.Event.current.type == UnityEngine.EventType.KeyUp))
                                    {
                                        GameManager.instance.playMenuSound("Normal");
                                        GameManager.showTeleport = false;
                                    }
                                }
                                UnityEngine.GUILayout.FlexibleSpace();
                                UnityEngine.GUILayout.EndHorizontal();
                                UnityEngine.GUILayout.Space(10);
                                UnityEngine.GUILayout.EndVertical();
                                UnityEngine.GUILayout.EndArea();
                            }
                        }
                    }
                }
            }
        }
        // The outofarena and hardtoreach banners use the same centred 512 by 128 rectangle. If
        // both flags are set, hardtoreach is drawn on top.
        if (outofbounds)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 256, screenHeightHalf - 64, 512, 128), string.Empty, "outofarena");
        }
        if (GameManager.hardtoreach)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 256, screenHeightHalf - 64, 512, 128), string.Empty, "hardtoreach");
        }
        // The fade box uses faderBack as its alpha. Its label uses faderText, which is 0 outside
        // Waiting, so the opening fade shows a plain black screen.
        if ((faderBack > 0))
        {
            UnityEngine.Color color = UnityEngine.GUI.color;
            color.a = faderBack;
            UnityEngine.GUI.color = color;
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, screenWidth, screenHeight), string.Empty, "black");
            color = UnityEngine.GUI.color;
            color.a = faderText;
            UnityEngine.GUI.color = color;
            if (did_quit)
            {
                UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 256, screenHeightHalf - 64, 512, 128), string.Empty, "game_cancelled");
            }
            else
            {
                UnityEngine.GUI.Label(new UnityEngine.Rect(screenWidthHalf - 256, screenHeightHalf - 64, 512, 128), string.Empty, "well_done");
            }
        }
    }
    /// <summary>
    /// Counts down in game time: 0.5 seconds on stage 4, then one second each on stages 3, 2 and 1,
    /// for 3.5 seconds in all. A beep plays at each stage change and the go sound plays at the end.
    /// Setting can_start lets Update start the round.
    /// </summary>
    public virtual System.Collections.IEnumerator countdown_go()
    {
        // The choice between the "_e_" image set (no record) and the normal set is made once, from
        // the marker text Start may have replaced.
        bool noRecord = countdown_score == "Not Set Yet";
        if (noRecord)
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_e_4", typeof(UnityEngine.Texture2D));
        }
        else
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_4", typeof(UnityEngine.Texture2D));
        }
        // Music is lowered to 0.22 for the countdown and raised to 0.5 when it finishes.
        GameManager.instance.music_volume(0.22f);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        if (GameManager.instance.can_sfx())
        {
            audio.PlayOneShot(audio_countdown_beep);
        }
        countdown = 3;
        if (noRecord)
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_e_3", typeof(UnityEngine.Texture2D));
        }
        else
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_3", typeof(UnityEngine.Texture2D));
        }
        yield return new UnityEngine.WaitForSeconds(1);
        if (GameManager.instance.can_sfx())
        {
            audio.PlayOneShot(audio_countdown_beep);
        }
        countdown = 2;
        if (noRecord)
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_e_2", typeof(UnityEngine.Texture2D));
        }
        else
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_2", typeof(UnityEngine.Texture2D));
        }
        yield return new UnityEngine.WaitForSeconds(1);
        if (GameManager.instance.can_sfx())
        {
            audio.PlayOneShot(audio_countdown_beep);
        }
        countdown = 1;
        if (noRecord)
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_e_1", typeof(UnityEngine.Texture2D));
        }
        else
        {
            countdownBack = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GUI/countdown_1", typeof(UnityEngine.Texture2D));
        }
        yield return new UnityEngine.WaitForSeconds(1);
        if (GameManager.instance.can_sfx())
        {
            audio.PlayOneShot(audio_countdown_go);
        }
        GameManager.can_start = true;
        countdown = 0;
        GameManager.instance.music_volume(0.5f);
    }
    /// <summary>
    /// Fades the black box in game time. "IN" takes faderBack from 1 to 0 or below over about one
    /// second at normal speed, and "OUT" takes it from 0 to 1 or above. Any other value does
    /// nothing.
    /// </summary>
    public virtual System.Collections.IEnumerator doFader(string dir)
    {
        if ((dir == "IN"))
        {
            faderBack = 1;
            while (!((faderBack <= 0)))
            {
                faderBack -= UnityEngine.Time.deltaTime;
                yield return null;
            }
        }
        else
        {
            if ((dir == "OUT"))
            {
                faderBack = 0;
                while (!((faderBack >= 1)))
                {
                    faderBack += UnityEngine.Time.deltaTime;
                    yield return null;
                }
            }
        }
    }
    /// <summary>
    /// Exit fade, then scene load. It ramps faderText up to 1 over about one second, holding
    /// faderBack at 0.5 once it gets there, waits t seconds, and then raises the black while the
    /// label fades out. t must hold a boxed float.
    /// </summary>
    public virtual System.Collections.IEnumerator Waiting(object t, object level)
    {
        // Cleared first, so the callers that check fadeOk do not start a second exit on later
        // frames.
        fadeOk = false;
        // If CheckHS.DoCheckHS returns false, GameManager.DEMO is set to true. The fade goes on in
        // either case.
        if (!(CheckHS.DoCheckHS()))
        {
            GameManager.DEMO = true;
        }
        // These loops advance by Time.deltaTime, so they stall at a time scale of 0. That is why
        // the escape path sets tscale back to 1 when paused.
        while (!((faderText >= 1)))
        {
            if ((faderBack < 0.5f))
            {
                faderBack += UnityEngine.Time.deltaTime;
            }
            else
            {
                faderBack = 0.5f;
            }
            faderText += UnityEngine.Time.deltaTime;
            yield return null;
        }
        faderBack = 0.5f;
        faderText = 1;
        yield return new UnityEngine.WaitForSeconds(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(t));
        // Both values move by the same amount each frame. With faderBack starting at 0.5, it
        // reaches about 1.5 when faderText reaches 0, and the values are then set to exactly 1 and
        // 0.
        while (!((faderText <= 0)))
        {
            faderBack += UnityEngine.Time.deltaTime;
            faderText -= UnityEngine.Time.deltaTime;
            yield return null;
        }
        faderBack = 1;
        faderText = 0;
        yield return new UnityEngine.WaitForSeconds(0.2f);
        // Only the "_Scores" exit sets showTrophy and, when CheckScores returns true, stores the
        // scores under GameManager.uname.
        if ((Boo.Lang.Runtime.RuntimeServices.EqualityOperator(level, "_Scores")))
        {
            GameManager.showTrophy = true;
            if (GameManager.instance.CheckScores()) GameManager.instance.UpdateScores(GameManager.uname);
        }
        // Every path through Waiting loads the title scene. The level argument only decides
        // whether scores are handled above.
        UnityEngine.Application.LoadLevel("_Title");
    }
}
