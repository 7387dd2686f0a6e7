/*
 * Runs the demo's closing screen, with buttons to play the demo, register the game (or reset a
 * license that is flagged for reset) and buy it, all under a full-screen black overlay whose
 * opacity follows fader. Awake picks the buy link by vendor and, for the default vendor only,
 * starts a price lookup that can rewrite the buy button's text. Start fades the overlay in. The
 * play and register buttons first clear okToClick, which stops that fade-in, and then fade out and
 * load another scene. After any gated press, every button except buy ignores clicks.
 */
using System;
using UnityEngine;
using System.Collections;


[Serializable]
public class demo : UnityEngine.MonoBehaviour
{
    public GUISkin mySkin;

    /// <summary>
    /// Starts at 1 so the first frame is fully black before the fade-in begins.
    /// </summary>
    private float fader = 1;
    /// <summary>
    /// One-way gate: once a gated button clears it, nothing in this class sets it back to true.
    /// </summary>
    private bool okToClick = true;
    private float price;
    private string buy_string = "Buy this Game";
    private string buy_link = "http://games.studio-site.example/stuntmania.aspx";

    public virtual void Awake()
    {
        var vendor = GameManager.instance.vendor;

        if (vendor == VendorCode.Impulse)
        {
            buy_link = "http://www.impulsedriven.com/stuntmania/";
        }
        else
        {

            if (vendor == VendorCode.GamersGate)
            {
                buy_link = "http://www.gamersgate.com/DDB-SM/stuntmania";
            }
            else
            {

                buy_link = "http://games.studio-site.example/stuntmania.aspx";
                // Only the default vendor queries a price, so the other vendors always keep the
                // generic button text.
                StartCoroutine(getPrice());

            }
        }
    }

    public virtual void Start()
    {
        StartCoroutine(doFader("IN"));
    }

    public virtual IEnumerator getPrice()
    {
        var price_url = "http://games.studio-site.example/getprice.asp";
        var form = new UnityEngine.WWWForm();
        form.AddField("gameid", 2);
        var timer = 0f;
        var w = new UnityEngine.WWW(price_url, form);

        // The wait limit is counted in frame time, so the request gets about 5 seconds of play
        // time rather than a fixed number of frames.
        while ((w.progress < 1) && (timer < 5))
        {
            timer = timer + UnityEngine.Time.deltaTime;
            yield return null;
        }

        // On a timeout or an error, buy_string keeps its default value.
        if ((w.progress < 1) || (w.error != null))
        {
        }
        else
        {
            // The response is used only if it contains a dot, so "9.99" becomes "Buy this game for
            // $9.99" but "10" is ignored.
            if (w.isDone && (w.text.IndexOf(".") > -1))
            {
                price = UnityScript.Lang.UnityBuiltins.parseFloat(w.text);
                buy_string = ("Buy this game for $" + price);
            }
        }
    }

    /// <summary>
    /// "IN" takes fader from 1 to 0 and "OUT" or "REGISTER" from 0 to 1 at twice the frame time, so
    /// each fade lasts about half a second; "IN" stops once a button is pressed; any other value does nothing.
    /// </summary>
    public virtual IEnumerator doFader(string dir)
    {
        if (dir == "IN")
        {
            fader = 1;

            while (fader > 0 && okToClick)
            {
                fader = fader - (UnityEngine.Time.deltaTime * 2);
                yield return null;
            }
        }
        else
        {

            if (dir == "OUT")
            {
                fader = 0;

                while (fader < 1)
                {
                    fader = fader + (UnityEngine.Time.deltaTime * 2);
                    yield return null;
                }

                UnityEngine.Application.LoadLevel("_Title");
            }
            else
            {

                if (dir == "REGISTER")
                {
                    fader = 0;

                    while (fader < 1)
                    {
                        fader = fader + (UnityEngine.Time.deltaTime * 2);
                        yield return null;
                    }

                    UnityEngine.Application.LoadLevel("_Register");
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;

        // The button is drawn every frame, but the click counts only while okToClick is still
        // true.
        if (GUI.Button(new Rect((Screen.width - 270), (Screen.height - 56), 250, 46), "Just play the Demo", "Main_Button_Huge_46_dull") && okToClick)
        {
            okToClick = false;
            // The coroutine runs on the GameManager instance, so it is tied to that object rather
            // than to this screen, which is unloaded by the fade-out.
            GameManager.instance.StartCoroutine(GameManager.instance.sendDemoStat());
            GameManager.instance.playMenuSound("Normal");
            StartCoroutine(doFader("OUT"));
        }

        if (GameManager.licenseState == LicenseState.NeedsReset)
        {
            GUI.Box(new Rect(((Screen.width / 2) - 320), (Screen.height - 160), 640, 80), "Important!", "Important");
            GUI.Label(new Rect(((Screen.width / 2) - 300), (Screen.height - 145), 600, 70), "This game is currently activated on another computer.\nPlease login to the Quamelin Website and reset your license from your LICENSES Page.", "labelC");

            // This button sits where the register button would be. It opens a page without fading,
            // so the screen stays up with its gated buttons inert.
            if (GUI.Button(new Rect(((Screen.width / 2) - 115), (Screen.height - 56), 230, 46), "Reset Current License", "Main_Button_Huge_46_red") && okToClick)
            {
                okToClick = false;
                GameManager.instance.playMenuSound("Normal");
                UnityEngine.Application.OpenURL("http://games.studio-site.example/downloads.aspx");
            }
        }
        else
        {
            if (GUI.Button(new Rect(((Screen.width / 2) - 115), (Screen.height - 56), 230, 46), "Register this Game", "Main_Button_Huge_46_yellow") && okToClick)
            {
                okToClick = false;
                GameManager.instance.playMenuSound("Normal");
                StartCoroutine(doFader("REGISTER"));
            }
        }

        // The buy button does not check okToClick and can still be pressed during or after a fade.
        if (GUI.Button(new Rect(20, (Screen.height - 56), 250, 46), buy_string, "Main_Button_Huge_46_yellow"))
        {
            GameManager.instance.playMenuSound("Normal");
            UnityEngine.Application.OpenURL(buy_link);
        }

        // The overlay is drawn last so it covers every button drawn above it.
        if (fader > 0)
        {
            var color = UnityEngine.GUI.color;
            color.a = fader;
            GUI.color = color;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "", "black");
        }
    }

    public virtual void Main()
    {
    }
}
