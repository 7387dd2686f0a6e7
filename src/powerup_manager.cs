/*
 * Drives the in-game HUD: a speedometer with a nitro gauge, a panel for the current game mode, and
 * power-up icons that slide into a column on the left edge. Start computes eight slot heights up
 * from the screen bottom. The first time GameManager enables a power-up, Update gives it the next
 * free slot and then eases its icon toward that slot each frame; Update also runs the nitro boost
 * timer. OnGUI only reads these fields and GameManager statics to draw, so what it shows is what
 * Update last set.
 */
using System;
using UnityEngine;

[Serializable]
public class powerup_manager : MonoBehaviour
{
    public Texture2D guiTOPon;

    /// <summary>
    /// Number of objects tagged hardarea when Start runs, shown as the total next to the
    /// hard-to-reach counter.
    /// </summary>
    private int htr_num;

    public Texture2D guiTrickMaster;

    public Texture2D guiAirSpeed;

    public Texture2D guiBonusRoundup;

    public Texture2D guiBubbleBonus;

    public Texture2D pSuperspin;

    public Texture2D pMirror;

    public Texture2D pNitro;

    public Texture2D pTeleport;

    public Texture2D pSlider;

    /// <summary>
    /// Indexed by gravity_num, which no code here changes from zero.
    /// </summary>
    public Texture2D[] pGravity;

    public Texture2D[] speedo;

    /// <summary>
    /// Indexed by nitroTime cast to int. Update caps nitroTime at 50, so up to 51 frames are read.
    /// </summary>
    public Texture2D[] nitro;

    /// <summary>
    /// Free icon heights, filled in Start and taken from the front by Update, one per power-up when
    /// it is first enabled.
    /// </summary>
    private UnityScript.Lang.Array slotPositions = new UnityScript.Lang.Array();

    /// <summary>
    /// Current y of each icon. At -70 the icon counts as off screen and OnGUI skips it.
    /// </summary>
    private int pSuperspinMover = -70;

    private int pMirrorMover = -70;

    private int pNitroMover = -70;

    private int pTeleportMover = -70;

    private int pGravityMover = -70;

    private int pSliderMover = -70;

    /// <summary>
    /// Target y of each icon, taken from slotPositions when its power-up is first enabled.
    /// </summary>
    private int pSuperspinMoveto = -70;

    private int pMirrorMoveto = -70;

    private int pNitroMoveto = -70;

    private int pTeleportMoveto = -70;

    private int pGravityMoveto = -70;

    private int pSliderMoveto = -70;

    /// <summary>
    /// Set once a power-up has taken its slot, so each power-up takes only one slot for the life of
    /// this component.
    /// </summary>
    private bool pSuperspinDone;

    private bool pMirrorDone;

    private bool pNitroDone;

    private bool pTeleportDone;

    private bool pGravityDone;

    private bool pSliderDone;

    public AudioSource audio_pickupGravity;

    public AudioSource audio_pickupNitro;

    /// <summary>
    /// Limits the pickup sound to one play per stretch of boosting; cleared whenever the boost
    /// stops.
    /// </summary>
    private bool nitroPlayed;

    private int gravity_num;

    /// <summary>
    /// Absolute speedo RPM clamped to 0..100 and truncated. Update sets it and OnGUI draws it as
    /// digits and a dial frame.
    /// </summary>
    private int speed;

    /// <summary>
    /// Extra bottom margin for the icon slots: 40 when the gamepad option is on, else 0.
    /// </summary>
    private int offset;

    public virtual void Start()
    {
        htr_num = UnityScript.Lang.Extensions.get_length(GameObject.FindGameObjectsWithTag("hardarea"));
        if (GameManager.opt_gamepad) offset = 40;
        // Eight slots 65 pixels apart, counting up from the bottom. On a 600-pixel-high screen
        // with no gamepad they are 535, 470 and so on up to 80.
        for (int i = 1; i < 9; i++) slotPositions.Add(Screen.height - offset - (65 * i));
    }

    public virtual void Update()
    {
        // Icons and nitro freeze while paused or before the run may start.
        if (GameManager.pausing || !GameManager.can_start) return;
        speed = (int)Mathf.Clamp(Mathf.Abs(GameManager.speedoRPM), 0f, 100f);
        if (GameManager.superjumpEnabled && !pSuperspinDone)
        {
            pSuperspinMover = -70;
            // Power-ups take slots in the order they are first seen enabled, the first one getting
            // the lowest slot. If several are enabled in the same frame, the order of these checks
            // decides their slots.
            pSuperspinMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pSuperspinDone = true;
        }
        if (GameManager.mirrorEnabled && !pMirrorDone)
        {
            pMirrorMover = -70;
            pMirrorMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pMirrorDone = true;
        }
        if (GameManager.teleportEnabled && !pTeleportDone)
        {
            pTeleportMover = -70;
            pTeleportMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pTeleportDone = true;
        }
        if (GameManager.gravityEnabled && !pGravityDone)
        {
            pGravityMover = -70;
            pGravityMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pGravityDone = true;
        }
        if (GameManager.nitroEnabled && !pNitroDone)
        {
            pNitroMover = -70;
            pNitroMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pNitroDone = true;
        }
        if (GameManager.sliderEnabled && !pSliderDone)
        {
            pSliderMoveto = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(slotPositions.Shift());
            pSliderDone = true;
        }
        // The lerp result is rounded up to whole pixels, so the icon moves at least one pixel each
        // frame until it reaches its slot.
        if (pSuperspinMover < pSuperspinMoveto) pSuperspinMover = Mathf.CeilToInt(Mathf.Lerp(pSuperspinMover, pSuperspinMoveto, Time.deltaTime * 6));
        // For example, at about 60 fps the lerp factor is near 0.1, so an icon moving from -70
        // toward 535 first lands on ceil(-9.5) = -9.
        if (pMirrorMover < pMirrorMoveto) pMirrorMover = Mathf.CeilToInt(Mathf.Lerp(pMirrorMover, pMirrorMoveto, Time.deltaTime * 6));
        if (pNitroMover < pNitroMoveto) pNitroMover = Mathf.CeilToInt(Mathf.Lerp(pNitroMover, pNitroMoveto, Time.deltaTime * 6));
        if (pTeleportMover < pTeleportMoveto) pTeleportMover = Mathf.CeilToInt(Mathf.Lerp(pTeleportMover, pTeleportMoveto, Time.deltaTime * 6));
        if (pGravityMover < pGravityMoveto) pGravityMover = Mathf.CeilToInt(Mathf.Lerp(pGravityMover, pGravityMoveto, Time.deltaTime * 6));
        if (pSliderMover < pSliderMoveto) pSliderMover = Mathf.CeilToInt(Mathf.Lerp(pSliderMover, pSliderMoveto, Time.deltaTime * 6));
        //NITRO STUFF
        if (!(GameManager.nitroTime <= -1f) && GameManager.nitroEnabled && !GameManager.gTimer.cLogic.offGround) if (Input.GetButton("nitro") || GameManager.opt_gamepad && GamepadController.StateButton("NITRO"))
        {
            if (GameManager.instance.can_sfx() && !nitroPlayed)
            {
                nitroPlayed = true;
                audio_pickupNitro.Play();
            }
            // While the button is held, nitroTime drains at 10 per second with nitro at 2.5. Once
            // it is below 0.2 it snaps to 0, and it stays there without boost for as long as the
            // button stays held.
            if (!(GameManager.nitroTime >= 0.2f))
            {
                GameManager.nitro = 1f;
                GameManager.nitroTime = 0;
            }
            else
            {
                GameManager.nitroTime = GameManager.nitroTime - (Time.deltaTime * 10);
                GameManager.nitro = 2.5f;
            }
        }
        else
        {
            // Recharges at 2 per second up to a cap of 50, so an empty gauge refills in 25
            // seconds.
            if (!(GameManager.nitroTime >= 50f)) GameManager.nitroTime = GameManager.nitroTime + (Time.deltaTime * 2);
            if (!(GameManager.nitroTime <= 50f)) GameManager.nitroTime = 50f;
            GameManager.nitro = 1f;
            nitroPlayed = false;
        }
    }

    public virtual void OnGUI()
    {
        if (GameManager.pausing) return;
        GUI.depth = 2;
        GUI.skin = GameManager.instance.mySkin;
        // Speed is padded to three digits, so 7 shows as 007.
        GUI.Label(new Rect(Screen.width - 190, Screen.height - 83, 200f, 30f), speed.ToString().PadLeft(3, '0'), "interface_values_big");
        if (GameManager.opt_fps) GUI.Label(new Rect(Screen.width - 190, Screen.height - 60, 200f, 30f), GameManager.fps, "interface_values_small");
        // speed is an int, so speed / 2 rounds down: 0..100 maps to 0..50, so speedo needs 51
        // frames.
        GUI.DrawTexture(new Rect(Screen.width - 200, Screen.height - 200, 200f, 200f), speedo[speed / 2]);
        if (GameManager.nitroEnabled) GUI.DrawTexture(new Rect(Screen.width - 200, Screen.height - 200, 200f, 200f), nitro[(int)GameManager.nitroTime]);
        // Modes 0 and 5 share the full score bar at the top. Modes 1 to 4 each draw a bottom-right
        // panel with their own counter and the game timer.
        if (GameManager.gameModeNum == 0 || GameManager.gameModeNum == 5)
        {
            Color color = GUI.color;
            color.a = 0.65f;
            GUI.color = color;
            // The bar backdrop is drawn at 65% opacity, then alpha goes back to 1 so its labels
            // are drawn fully opaque.
            GUI.DrawTexture(new Rect(Screen.width / 2 - 320, 2, 640f, 128f), guiTOPon);
            color = GUI.color;
            color.a = 1f;
            GUI.color = color;
            // Rects inside the group are relative to the bar's top-left corner.
            GUI.BeginGroup(new Rect(Screen.width / 2 - 320, 2, 640f, 128f));
            GUI.Label(new Rect(202, 10, 30, 20), GameManager.bon5000.ToString(), "interface_values");
            GUI.Label(new Rect(142, 10, 30, 20), GameManager.bon500.ToString(), "interface_values");
            GUI.Label(new Rect(82, 10, 30, 20), GameManager.bon100.ToString(), "interface_values");
            GUI.Label(new Rect(396, 5, 60f, 20f), GameManager.hangTime.ToString(), "interface_values_less");
            GUI.Label(new Rect(454, 5, 60f, 20f), GameManager.superSpin.ToString(), "interface_values_less");
            GUI.Label(new Rect(509, 5, 60f, 20f), GameManager.Wheelie.ToString(), "interface_values_less");
            GUI.Label(new Rect(240, 16, 160f, 20f), string.Format("{0:00000000}", GameManager.genScore), "interface_values_big");
            // In mode 5 the timer turns red below 30.2 seconds. The color is reset to white right
            // after, so the labels that follow stay white.
            if (!(GameManager.gameTimer >= 30.2f) && GameManager.gameModeNum == 5) GUI.color = Color.red;
            GUI.Label(new Rect(282, 51, 100f, 20f), string.Format("{0:0.0} sec", GameManager.gameTimer), "interface_values_left");
            GUI.color = Color.white;
            GUI.Label(new Rect(182, 42, 60f, 20f), string.Format("{0}/{1}", GameManager.hardtoreach_num, htr_num), "interface_values");
            GUI.Label(new Rect(400, 42, 60f, 20f), GameManager.outofarena_num.ToString(), "interface_values");
            GUI.EndGroup();
        }
        else if (GameManager.gameModeNum == 1)
        {
            GUI.DrawTexture(new Rect(Screen.width - 380, Screen.height - 140, 380, 140), guiAirSpeed);
            GUI.Label(new Rect(Screen.width - 354, Screen.height - 69, 200f, 30f), GameManager.speedScore.ToString().PadLeft(6, '0'), "interface_values_big");
            GUI.Label(new Rect(Screen.width - 293, Screen.height - 105, 100f, 20f), string.Format("{0:0.0} sec", GameManager.gameTimer), "interface_values_left");
        }
        else if (GameManager.gameModeNum == 2)
        {
            GUI.DrawTexture(new Rect(Screen.width - 380, Screen.height - 140, 380, 140), guiBonusRoundup);
            GUI.Label(new Rect(Screen.width - 345, Screen.height - 77, 200f, 30f), GameManager.num_bonuses.ToString().PadLeft(2, '0'), "interface_values_biggest");
            GUI.Label(new Rect(Screen.width - 293, Screen.height - 105, 100f, 20f), string.Format("{0:0.0} sec", GameManager.gameTimer), "interface_values_left");
        }
        else if (GameManager.gameModeNum == 3)
        {
            GUI.DrawTexture(new Rect(Screen.width - 380, Screen.height - 140, 380, 140), guiBubbleBonus);
            // Values of 12 or more show as "--" instead of a number.
            if (GameManager.nextBubble < 12) GUI.Label(new Rect(Screen.width - 345, Screen.height - 77, 200f, 30f), GameManager.nextBubble.ToString().PadLeft(2, '0'), "interface_values_biggest"); else GUI.Label(new Rect(Screen.width - 345, Screen.height - 77, 200f, 30f), "--", "interface_values_biggest");
            GUI.Label(new Rect(Screen.width - 293, Screen.height - 105, 100f, 20f), string.Format("{0:0.0} sec", GameManager.gameTimer), "interface_values_left");
        }
        else if (GameManager.gameModeNum == 4)
        {
            GUI.DrawTexture(new Rect(Screen.width - 380, Screen.height - 140, 380, 140), guiTrickMaster);
            GUI.BeginGroup(new Rect(Screen.width - 376, Screen.height - 130, 224f, 100f));
            // Each of the three trick counters shows progress toward its target (20 super spins,
            // 10 hang times, 10 wheelies), then DONE once the target is reached.
            if (GameManager.superSpin < 20)
            {
                GUI.Label(new Rect(4, 15, 50, 90), GameManager.superSpin.ToString().PadLeft(2, '0'), "interface_values_big");
                GUI.Label(new Rect(8, 40, 50, 90), "20", "interface_values");
            }
            else GUI.Label(new Rect(0, 35, 60, 90), "DONE", "interface_values_small");
            if (GameManager.hangTime < 10)
            {
                GUI.Label(new Rect(68, 15, 50f, 90f), GameManager.hangTime.ToString().PadLeft(2, '0'), "interface_values_big");
                GUI.Label(new Rect(72, 40, 50f, 90f), "10", "interface_values");
            }
            else GUI.Label(new Rect(64, 35, 60f, 90f), "DONE", "interface_values_small");
            if (GameManager.Wheelie < 10)
            {
                GUI.Label(new Rect(131, 15, 50f, 90f), GameManager.Wheelie.ToString().PadLeft(2, '0'), "interface_values_big");
                GUI.Label(new Rect(135, 40, 50f, 90f), "10", "interface_values");
            }
            else GUI.Label(new Rect(127, 35, 60f, 90f), "DONE", "interface_values_small");
            GUI.EndGroup();
            GUI.Label(new Rect(Screen.width - 353, Screen.height - 105, 100f, 20f), string.Format("{0:0.0} sec", GameManager.gameTimer), "interface_values_left");
        }
        // Every icon is drawn at x 0 with a 72 by 60 size, at its current Mover height.
        if (pSuperspinMover > -70) GUI.DrawTexture(new Rect(0, pSuperspinMover, 72, 60), pSuperspin);
        if (pMirrorMover > -70) GUI.DrawTexture(new Rect(0, pMirrorMover, 72, 60), pMirror);
        if (pNitroMover > -70) GUI.DrawTexture(new Rect(0, pNitroMover, 72, 60), pNitro);
        if (pTeleportMover > -70) GUI.DrawTexture(new Rect(0, pTeleportMover, 72, 60), pTeleport);
        if (pGravityMover > -70) GUI.DrawTexture(new Rect(0, pGravityMover, 72, 60), pGravity[gravity_num]);
        if (pSliderMover > -70) GUI.DrawTexture(new Rect(0, pSliderMover, 72, 60), pSlider);
    }
}
