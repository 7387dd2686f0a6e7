/*
 * Shows the game's version banner and, when a web check finds a newer release, a download button.
 * Start picks a purchase link and edition suffix from GameManager.instance.vendor, starts the
 * fade-in, then waits on a version request and compares the reply part by part with
 * GameManager.version. OnGUI reads the download, ver, buy_link and vendorString fields that Start
 * fills, and draws the black fade overlay with fader as its alpha. doFader is the coroutine that
 * moves fader between 0 and 1.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class versionGUI : MonoBehaviour
{
    /// <summary>
    /// Set only by Start when the server's version is newer than the local one; it gates the
    /// download button in OnGUI.
    /// </summary>
    private bool download;
    /// <summary>
    /// Alpha of the full-screen black box, 1 opaque to 0 hidden; it starts at 1 so the screen is
    /// covered until doFader runs.
    /// </summary>
    private float fader;
    private string ver;
    private string buy_link;
    private string vendorString;
    public versionGUI()
    {
        fader = 1f;
        ver = string.Empty;
        buy_link = string.Empty;
        vendorString = string.Empty;
    }

    public virtual IEnumerator Start()
    {
        // Impulse and GamersGate get their own link and suffix; every other vendor keeps the
        // default link and an empty suffix.
        VendorCode vendor = GameManager.instance.vendor;
        if (vendor == VendorCode.Impulse)
        {
            buy_link = "http://www.impulsedriven.com/stuntmania/";
            vendorString = " - Impulse Edition.";
        }
        else
        {
            if (vendor == VendorCode.GamersGate)
            {
                buy_link = "http://www.gamersgate.com/DDB-SM/stuntmania";
                vendorString = " - Gamers Gate Edition.";
            }
            else
            {
                buy_link = "http://games.example/stuntmania.aspx";
            }
        }
        WWW w = new WWW("http://games.example/checkversion.asp?game=2");
        // Started before the yield so the fade-in runs while the request is in flight.
        StartCoroutine_Auto(doFader("IN"));
        yield return w;
        // A request error or an "N/A" reply skips the comparison and leaves download false.
        if (string.IsNullOrEmpty(w.error) && w.text.ToString() != "N/A")
        {
            string[] web_version = w.text.Split('.');
            string[] local_version = GameManager.version.Split('.');
            // A three-part local version is compared major, then minor, then patch: local 1.2.3
            // against web 1.3.0 has equal majors and 3 > 2, so download is set; web 1.2.4 reaches
            // the patch test.
            if (local_version.Length == 3)
            {
                if (int.Parse(web_version[0]) > int.Parse(local_version[0]))
                {
                    download = true;
                    ver = w.text.ToString();
                }
                else
                {
                    if (int.Parse(web_version[0]) == int.Parse(local_version[0]) && int.Parse(web_version[1]) > int.Parse(local_version[1]))
                    {
                        download = true;
                        ver = w.text.ToString();
                    }
                    else
                    {
                        // The patch part is compared only when the web reply has at least as many
                        // parts as the local version.
                        if (local_version.Length <= web_version.Length)
                        {
                            if (int.Parse(web_version[0]) == int.Parse(local_version[0]) && int.Parse(web_version[1]) == int.Parse(local_version[1]) && int.Parse(web_version[2]) > int.Parse(local_version[2]))
                            {
                                download = true;
                                ver = w.text.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                // A two-part local version such as 1.4 is compared on major and minor only.
                if (local_version.Length == 2)
                {
                    if (int.Parse(web_version[0]) > int.Parse(local_version[0]))
                    {
                        download = true;
                        ver = w.text.ToString();
                    }
                    else
                    {
                        if (int.Parse(web_version[0]) == int.Parse(local_version[0]) && int.Parse(web_version[1]) > int.Parse(local_version[1]))
                        {
                            download = true;
                            ver = w.text.ToString();
                        }
                    }
                }
            }
        }
        // Reached whether or not the request succeeded.
        GameManager.scores_saved = true;
    }

    public virtual void OnGUI()
    {
        GUI.skin = GameManager.instance.mySkin;
        GUI.depth = 0;
        // The banner and button are hidden while any of these four screens is open.
        if (!GameManager.show_scores && !GameManager.show_instructions && !GameManager.show_gameoptions && !GameManager.show_globalscores)
        {
            if (download && GUI.Button(new Rect(0, Screen.height - 40, Screen.width, 20), "New version (v" + ver + ") - Click to download", "title"))
            {
                Application.OpenURL(buy_link);
            }
            if (GameManager.DEMO)
            {
                if (GUI.Button(new Rect(0, Screen.height - 20, Screen.width, 20), "StuntMANIA Demo v" + (GameManager.version + " - © 2010 Quamelin Games. Click here to buy the full version.") + vendorString, "title"))
                {
                    Application.OpenURL(buy_link);
                }
            }
            else
            {
                GUI.Label(new Rect(0, Screen.height - 20, Screen.width, 20), "StuntMANIA v" + (GameManager.version + " - © 2010 Quamelin Games") + vendorString, "title");
            }
        }
        // Drawn last so the black box covers the banner and button while fading.
        if (fader > 0)
        {
            Color _tempColor = GUI.color;
            _tempColor.a = fader;
            GUI.color = _tempColor;
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "black");
        }
    }

    /// <summary>
    /// fader moves 2 units per second, so a fade takes about half a second, and it is clamped to 0
    /// or 1 at the end; any other dir does nothing.
    /// </summary>
    public virtual IEnumerator doFader(string dir)
    {
        if (dir == "IN")
        {
            fader = 1f;
            while (fader > 0)
            {
                fader -= Time.deltaTime * 2;
                yield return null;
            }
            fader = 0;
        }
        else
        {
            if (dir == "OUT")
            {
                fader = 0;
                while (fader < 1f)
                {
                    fader += Time.deltaTime * 2;
                    yield return null;
                }
                fader = 1f;
            }
        }
    }

    public virtual void Main()
    {
    }
}
