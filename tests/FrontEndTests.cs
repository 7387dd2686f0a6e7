using System.Linq;
using UnityEngine;
using Xunit;

public class FrontEndTests
{
	[Fact]
	public void StartUpPushesSmallScreensUpAndLoadsTheDemoWithoutALicence()
	{
		// A 640x480 window is pushed up to width 800 with a warning, and this vendor gets quality
		// 0. Continuing without a licence lands in _Demo at 50 frames per second, the same rate
		// GameManagerTests expects for quality 0.
		Game.Start(() => { UnityEngine.Screen.SetResolution(640, 480, false); SystemInfo.graphicsDeviceVendor = "Intel"; }, false);
		Engine.Frames(2);
		Assert.Equal("_Setup", Application.loadedLevelName);
		Assert.Equal(800, UnityEngine.Screen.width);
		Assert.True(Game.Shows("no longer supports resolutions below 800x600"));
		Assert.Equal(0, GameManager.opt_quality);
		Game.Click("Continue");
		Game.Until(() => Application.loadedLevelName == "_Demo");
		Assert.True(GameManager.DEMO);
		Assert.Equal(50, Application.targetFrameRate);
		var music = GameObject.Find("TitleTrack").audio;
		Assert.Equal(GameManager.instance.Track1, music.clip);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void OldGraphicsCardsGetTheLowestQuality()
	{
		// The first two device names must both get quality 0, while the third gets 1.
		foreach (var card in new[] { "GeForce FX 5200", "Radeon 9200" })
		{
			Game.Start(() => SystemInfo.graphicsDeviceName = card);
			Assert.Equal(0, GameManager.opt_quality);
		}
		Game.Start(() => SystemInfo.graphicsDeviceName = "GeForce 8800");
		Assert.Equal(1, GameManager.opt_quality);
	}

	[Fact]
	public void LicenceCheckRunsAsDemoWithoutAMatchingUserIdAndMapsTheServersAnswer()
	{
		// The stored userid and serial do not match this machine, so DoCheckHS returns false and
		// the game runs as the demo.
		Game.Start(() => { PlayerPrefs.SetString("userid", "12-34"); PlayerPrefs.SetString("iWoz", "serial"); });
		Assert.False(CheckHS.DoCheckHS());
		Assert.True(GameManager.DEMO);
		Assert.Equal("_Demo", Application.loadedLevelName);

		// With the local server answering, getCustomerOk marks the connection present and maps the
		// reply to Illegal. When nothing answers, isInternet becomes false and the state falls
		// back to OK.
		Game.Web();
		GameManager.instance.StartCoroutine(GameManager.instance.getCustomerOk());
		Engine.Frames(3);
		Assert.True(GameManager.isInternet);
		Assert.Equal(LicenseState.Illegal, GameManager.licenseState);

		WWW.Base = "http://127.0.0.1:9";
		GameManager.instance.StartCoroutine(GameManager.instance.getCustomerOk());
		Engine.Frames(3);
		Assert.False(GameManager.isInternet);
		Assert.Equal(LicenseState.OK, GameManager.licenseState);
	}

	[Fact]
	public void SerialDecodingRefusesNoAddressBadLengthsAndAMismatch()
	{
		Game.Start();
		// Macutils.GetMac gives upper-case hex pairs joined by dashes, or the literal "none".
		string mac = Macutils.GetMac();
		Assert.Matches("^([0-9A-F]{2}-)+[0-9A-F]{2}$|^none$", mac);
		string serial = string.Join("-", Enumerable.Repeat("05", 16));
		// GetMac returns 0 for a "none" address, for serials 45 or 62 characters long, and for a
		// well-formed serial of 16 dash-joined pairs that does not fit the given address.
		Assert.Equal(0, DHS.GetMac(serial, "none", ""));
		Assert.Equal(0, DHS.GetMac(new string('1', 45), "00-11-22-33-44-55", ""));
		Assert.Equal(0, DHS.GetMac(new string('1', 62), "00-11-22-33-44-55", ""));
		Assert.Equal(0, DHS.GetMac(serial, "00-11-22-33-44-55", ""));
		Assert.Equal("cba", DHS.Rev("abc"));
		// Rpad("7", 3) gives "007": it pads on the left with zeros up to the width.
		Assert.Equal("007", DHS.Rpad("7", 3));
	}

	[Fact]
	public void DemoScreenShowsThePriceSendsTheStatAndLoadsTheTitle()
	{
		WebServer web = null;
		// The server is created inside the start callback, so the price can be read when the demo
		// screen first asks for it. The price appears in the buy button's text, and clicking it
		// requests a URL.
		Game.Start(() => web = Game.Web(price: "19.99"));
		Engine.Frames(5);
		Assert.True(Game.Shows("Buy this game for $19.99"));
		Game.Click("Buy this game for $19.99");
		Assert.True(Game.Asked("url http://games.studio-site.example/"));
		Game.Click("Just play the Demo");
		Game.Until(() => Application.loadedLevelName == "_Title");
		// Choosing the demo loads _Title and posts demo_stat.aspx with widget and vendor fields.
		Assert.Contains(web.Posts, p => p.StartsWith("demo_stat.aspx: widget=2&vendor=1"));
	}

	[Fact]
	public void DemoScreenOffersRegistrationOrALicenceReset()
	{
		Game.Start();
		Game.Seconds(1);
		Game.Click("Register this Game");
		Game.Until(() => Application.loadedLevelName == "_Register");

		// With NeedsReset, the demo screen swaps the register button for an activated-elsewhere
		// notice. Its reset button opens the downloads page.
		GameManager.licenseState = LicenseState.NeedsReset;
		Engine.Load("_Demo");
		Game.Seconds(1);
		Assert.True(Game.Shows("This game is currently activated on another computer."));
		Assert.False(Game.Shows("Register this Game"));
		Game.Click("Reset Current License");
		Assert.True(Game.Asked("url http://games.studio-site.example/downloads.aspx"));
	}

	[Fact]
	public void RegistrationSendsAFullSerialToTheLicenceServerWhichRefusesIt()
	{
		Game.Start(() => Game.Web());
		Engine.Load("_Register");
		Game.Type("Serial Number", "0123 4567 89ab cdef 0123 4567 89ab cdef");
		// The second entry, without spaces, is 32 characters. The server refuses it, and no userid
		// is stored.
		Game.Type("Serial Number", "0123456789abcdef0123456789abcdef");
		Game.Click("Validate Serial Number");
		Game.Until(() => Game.Shows("Authentication Problem!"));
		Assert.True(Game.Shows("Incorrect Serial Number"));
		Assert.False(PlayerPrefs.HasKey("userid"));
		Game.Click("Quit");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RegistrationChecksTheSerialAndRunsOutOfTries()
	{
		Game.Start();
		Engine.Load("_Register");
		// An empty field and a three-character serial each get their own message. After three more
		// validations the attempts run out and the serial field is hidden.
		Game.Click("Validate Serial Number");
		Engine.Frame();
		Assert.True(Game.Shows("Please enter your Serial Number!"));
		Game.Type("Serial Number", "ABC");
		Game.Click("Validate Serial Number");
		Engine.Frame();
		Assert.True(Game.Shows("should be exactly 32 characters"));
		Game.Click("I don't have a serial");
		string buy = Application.requests.Last();
		Assert.StartsWith("url http://games.", buy);
		for (int i = 0; i < 3; i++) Game.Click("Validate Serial Number");
		Engine.Frames(2);
		Assert.True(Game.Shows("Sorry, you have run out of attempts!"));
		Assert.False(Game.Shows("Serial Number"));
		Engine.Load("_Register");
		Game.Click("Back");
		Assert.Equal("_Demo", Application.loadedLevelName);

		// A register component built with another vendor code sends the buy link to a different
		// host.
		Engine.Build(() => { var r = new GameObject("register").AddComponent<register>(); r.vendor = VendorCode.Impulse; });
		Game.Click("I don't have a serial");
		Assert.StartsWith("url http://www.", Application.requests.Last());
	}

	[Fact]
	public void TitleShowsTheFooterAndTheUpdatePrompt()
	{
		// The server reports 4.6. The screen starts covered by an almost opaque black layer that
		// is gone within one second.
		Game.Start(() => Game.Web(version: "4.6"));
		Engine.Load("_Title");
		Engine.Frame();
		Assert.Contains(GUI.Drawn, i => i.style == "black" && i.alpha > 0.9f);
		Game.Seconds(1);
		Assert.DoesNotContain(GUI.Drawn, i => i.style == "black");
		Assert.True(Game.Shows("New version (v4.6) - Click to download"));
		string footer = GUI.Drawn.Single(i => i.text.Contains("Demo v4.5 - © 2010")).text;
		Assert.EndsWith("Click here to buy the full version.", footer);
		Game.Click("New version (v4.6)");
		Game.Click(footer);
		// The update prompt and the demo footer both request the same URL, so two identical
		// requests are recorded.
		Assert.Equal(2, Application.requests.Count);
		Assert.Single(Application.requests.Distinct());
		Assert.StartsWith("url http://games.example/", Application.requests[0]);

		// Outside the demo the footer keeps the version and year but drops the buy sentence.
		GameManager.DEMO = false;
		Engine.Frame();
		Assert.True(Game.Shows("v4.5 - © 2010"));
		Assert.False(Game.Shows("Click here to buy"));
	}

	/// <summary>
	/// A prompt appears only when the server version is newer. A shorter server version equal in
	/// its leading parts ("4.5" against local "4.5.1"), a non-numeric answer, or no server gives no
	/// prompt.
	/// </summary>
	[Theory]
	[InlineData("4.5.0", "4.5.1", true)]
	[InlineData("4.5.0", "4.6.0", true)]
	[InlineData("4.5.0", "5.0.0", true)]
	[InlineData("4.5.1", "4.5.1", false)]
	[InlineData("4.5.1", "4.5", false)]
	[InlineData("4.5", "4.6", true)]
	[InlineData("4.5", "5.0", true)]
	[InlineData("4.5", "4.5", false)]
	[InlineData("4.5", "N/A", false)]
	[InlineData("4.5", null, false)]
	public void TitleComparesVersions(string local, string server, bool prompt)
	{
		// When server is null, Game.Web is never called, so the version check has no server to
		// read.
		Game.Start(() => { if (server != null) Game.Web(version: server); });
		GameManager.version = local;
		Engine.Load("_Title");
		Engine.Frames(3);
		Assert.Equal(prompt, Game.Shows("New version"));
	}
}
