/*
 * Runs a game's activation screen. OnGUI draws one window at a time, chosen by the integer status,
 * and its buttons start coroutines that post the serial, the game id and a per-machine value to a
 * license server. validateSerial either stores the returned user id and serial in PlayerPrefs and
 * reloads the setup scene, or turns the server's numeric reply into a new status, such as the full
 * registration form. validateRegistration posts that form's details and accepts a 47-character
 * reply as the user id. Fields carry state between GUI passes and coroutines: validating hides the
 * action buttons while a request runs, message and validatingtext carry feedback, and num_tries
 * caps attempts.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class register : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D mainTitle;
	/// <summary>
	/// Posted as txtGameId in both the serial check and the registration request.
	/// </summary>
	int gameID = 2;

	/// <summary>
	/// Public, so each build can set it in the inspector; Awake reads it once to pick the support
	/// address and purchase page.
	/// </summary>
	public VendorCode vendor = VendorCode.Quamelin;
	string first_name = String.Empty;
	string last_name = String.Empty;
	string email = String.Empty;
	string password = String.Empty;
	string nickname = String.Empty;
	string serial = String.Empty;
	string licensename = String.Empty;
	/// <summary>
	/// Selects the window OnGUI draws: 0 serial entry, 2 high score name, 3 full registration form,
	/// 1, 4, 5 and 99 problem windows, 101 finished. Besides local assignments, it is also parsed
	/// from one-character server replies.
	/// </summary>
	int status;
	/// <summary>
	/// Counted per Validate click and again when the server rejects the serial; at 5 the serial
	/// field and buttons give way to a Quit button.
	/// </summary>
	int num_tries;
	/// <summary>
	/// Error or instruction text shown in the current window's messagelbl label; validatingtext
	/// instead replaces the button row while validating is true.
	/// </summary>
	string message = String.Empty;
	bool validating;
	string validatingtext = String.Empty;
	/// <summary>
	/// Defaults used for any vendor code not handled in Awake.
	/// </summary>
	string support_email = "support@quamelin.example";
	string buy_link = "http://games.quamelin.example/stuntmania.aspx";

	public virtual void Awake ()
	{
		// Clearing both keys means the HasKey wait loops in the coroutines can only finish after
		// this session's own SetString calls.
		validating = false;
		PlayerPrefs.DeleteKey ("userid");
		PlayerPrefs.DeleteKey ("iWoz");

		// Impulse Settings
		switch (vendor) {
		case VendorCode.Impulse:
			support_email = "support@impulsedriven.com";
			buy_link = "http://www.impulsedriven.com/stuntmania/";
			break;
		case VendorCode.GamersGate:
			support_email = "support@gamersgate.com";
			buy_link = "http://www.gamersgate.com/DDB-SM/stuntmania";
			break;
		}
	}

	/// <summary>
	/// Unity can call this several times per frame, for layout and for each input event, so every
	/// window is rebuilt from the fields on each pass and button results are read on the pass that
	/// handles the click.
	/// </summary>
	public virtual void OnGUI ()
	{	
		GUI.skin = mySkin;	
		if( status == 0 ){
			// The title and area are centred by offsetting half their size from the screen centre:
			// on a 1024x768 screen the 440-wide area starts at x = 512 - 220 = 292, y = 384 - 180
			// = 204.
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 215, 376, 34 ), mainTitle );
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 220, Screen.height / 2 - 180, 440, 360 ), "Register Your Game", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 10 );
					GUILayout.Label( "Thank you for purchasing StuntMANIA!", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.Label( "To play this game, you will be required to activate it. This only happens the first time you try to play it on your computer.", "labelC" );
					GUILayout.Space( 8 );
					GUILayout.Label( "Please ensure you are not behind a password protected proxy server or firewall and that you don't have any internet blocking programs running.", "labelC" );
					GUILayout.Space( 8 );
					GUILayout.Label( "Please type in or copy & paste the serial number you received when you purchased this game in the box below.", "labelC" );
					GUILayout.Space( 20 );
					// Hiding the field after five tries leaves the serial frozen at its last
					// value.
					if( num_tries < 5 ){
						GUILayout.BeginVertical( "box" );
							GUILayout.BeginHorizontal();
								GUILayout.Space( 10 );
								GUILayout.Label( "Serial Number" );
								// The TextField caps input at 32 characters, the exact length the
								// Validate check requires.
								serial = GUILayout.TextField( serial, 32, GUILayout.Width( 260 ), GUILayout.Height( 25 ) );
								// GUI.changed is true once any control changed on this pass, so
								// spaces are stripped as they are typed or pasted.
								if( GUI.changed ) serial = serial.Replace( " ", String.Empty );
							GUILayout.EndHorizontal();
						GUILayout.EndVertical();
					}
					GUILayout.FlexibleSpace();	
					GUILayout.Label( message, "messagelbl" );
					GUILayout.FlexibleSpace();	
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( num_tries < 5 ){
							if( !validating ){
								if( GUILayout.Button( "Validate Serial Number", GUILayout.Width( 170 ), GUILayout.Height( 30 ) ) ){
									// The try is counted before any checks, so empty or
									// wrong-length entries also use up attempts.
									num_tries++;
									message = String.Empty;
									serial = serial.Replace( " ", String.Empty );
	
									// Only a 32-character serial reaches the server: a pasted
									// 'ABCD EFGH ...' of 36 characters with 4 spaces becomes 32
									// after the Replace above and passes.
									bool go_ahead = true;
									if( serial.Length == 0 ){
										message = "Please enter your Serial Number!";
										go_ahead = false;
									}else if( serial.Length != 32 ){
										message = "Your Serial Number should be exactly 32 characters!\nIf copying & pasting, please make sure there are NO spaces.";
										go_ahead = false;
									}
	
									// validateSerial sets validating at once, so from the next GUI
									// pass these buttons are replaced by the progress text.
									if( go_ahead ) StartCoroutine( validateSerial() );
								}
								
								if( GUILayout.Button( "I don't have a serial", GUILayout.Width( 140 ), GUILayout.Height( 30 ) ) ){
									GameManager.instance.playMenuSound( "Normal" );
									message = "A web browser was launched taking you to the StuntMANIA game page.\nClick on the BUY NOW button.\nOnce you have purchased your game and have your serial number, enter it in the box above and click Validate.";
									// The message stays on screen, so the player can enter the
									// purchased serial without leaving this window.
									Application.OpenURL( buy_link );
								}
	
								if( GUILayout.Button( "Back", GUILayout.Width( 60 ), GUILayout.Height( 30 ) ) ){
									GameManager.instance.playMenuSound( "Normal" );
									// Leaves registration without changing status or the cleared
									// PlayerPrefs keys.
									Application.LoadLevel( "_Demo" );
								}
							}else{
								// Shows the coroutine's progress text in place of all three
								// buttons, which blocks a second request while one is running.
								GUILayout.Label( validatingtext );
							}
						}else{
							// Reassigned on every pass, so any earlier message is replaced while
							// attempts are exhausted.
							message = "Sorry, you have run out of attempts!\nPlease quit and restart this game to try again.";
							if( GUILayout.Button( "Quit", GUILayout.Width( 100 ), GUILayout.Height( 30 ) ) )
								Application.Quit();
						}
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 10 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 1 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 185, 376, 34 ), mainTitle );
			// Reached when the serial check's reply parses to 1; the message label then holds the
			// 'Incorrect Serial Number' text set there.
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Authentication Problem!", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 20 );
					GUILayout.Label( "We have encountered a problem authenticating your License. Your serial number is possibly corrupt.", "labelC" );
					GUILayout.Label( message, "messagelbl" );
					GUILayout.Label( "If you believe this is incorrect, please email us at", "labelC" );
					GUILayout.Space( 20 );
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( support_email, GUILayout.Width( 200 ), GUILayout.Height( 30 ) ) )
							Application.OpenURL( "mailto:" + support_email );
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( "Quit", GUILayout.Width( 100 ), GUILayout.Height( 30 ) ) )
							Application.Quit();
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 2 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 185, 376, 34 ), mainTitle );
			// Reached when the serial check replies '2'; the high score name typed here is sent by
			// validateRegistration.
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Your License Details", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 20 );
					GUILayout.Label( "Thanks, your serial number is valid and you have a spare license available that you can use to activate this game.", "labelC" );
					GUILayout.Label( "Please enter the name you would like to use for your\nHigh Score Name.", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.BeginVertical( "Box" );
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "High Score Name" );
							// Caps the high score name at 16 characters, whereas the registration
							// form's name field has no limit.
							nickname = GUILayout.TextField( nickname, 16, GUILayout.Width( 200 ), GUILayout.Height( 25 ) );
						GUILayout.EndHorizontal();
					GUILayout.EndVertical();
					GUILayout.Space( 10 );
					GUILayout.Label( message, "messagelbl" );
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( "Activate License", GUILayout.Width( 200 ), GUILayout.Height( 30 ) ) ){
							// Only emptiness is checked here; the name is posted as txtPlayerName
							// and stored as uname after a successful registration.
							if( nickname.Length < 1 ) message = "Please enter your High Score Name.";
							else StartCoroutine( validateRegistration() );
						}
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 3 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 235, 376, 34 ), mainTitle );
			// Reached when the serial check replies '3'; every field is posted by
			// validateRegistration, together with the serial validated earlier.
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 255, Screen.height / 2 - 200, 510, 400 ), "Your Registration Details", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 10 );
					GUILayout.Label( "You have purchased this game through a 3rd party vendor!", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.Label( "Please enter all of your details below to finalise our registration process.", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.BeginVertical( "Box" );
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "First Name", GUILayout.Width( 110 ) );
							first_name = GUILayout.TextField( first_name, GUILayout.Width( 140 ), GUILayout.Height( 24 ) );
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "Last Name", GUILayout.Width( 110 ) );
							last_name = GUILayout.TextField( last_name, GUILayout.Width( 140 ), GUILayout.Height( 24 ) );
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "Email Address", GUILayout.Width( 110 ) );
							email = GUILayout.TextField( email, GUILayout.Width( 140 ), GUILayout.Height( 24 ) );
							GUILayout.Label( "*Required for support & ability to reset license!", "labelSmall", GUILayout.Height( 20 ) );
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "Password", GUILayout.Width( 110 ) );
							password = GUILayout.TextField( password, GUILayout.Width( 140 ), GUILayout.Height( 24 ) );
							GUILayout.Label( "*Required for support & ability to reset license!", "labelSmall", GUILayout.Height( 20 ) );
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							GUILayout.Label( "Highscore Name", GUILayout.Width( 110 ) );
							nickname = GUILayout.TextField( nickname, GUILayout.Width( 140 ), GUILayout.Height( 24 ) );
							GUILayout.Label( "*Can be changed when submitting scores.", "labelSmall", GUILayout.Height( 20 ) );
						GUILayout.EndHorizontal();
					GUILayout.EndVertical();
					GUILayout.BeginVertical( "Box" );
						GUILayout.BeginHorizontal();
							GUILayout.Space( 10 );
							// Disabling the GUI around the field shows the validated serial greyed
							// out, so it cannot be edited; re-enabling afterwards keeps the
							// Register button usable.
							GUI.enabled = false;
							GUILayout.Label( "Serial Number", GUILayout.Width( 100 ) );
							serial = GUILayout.TextField( serial, GUILayout.Width( 220 ), GUILayout.Height( 24 ) );
							GUI.enabled = true;
						GUILayout.EndHorizontal();
					GUILayout.EndVertical();
					GUILayout.Space( 15 );
					GUILayout.Label( message, "messagelbl" );
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( !validating ){
							if( GUILayout.Button( "Register", GUILayout.Width( 170 ), GUILayout.Height( 30 ) ) ){
								string missing = String.Empty;

								int at_pos = email.IndexOf( "@" );
								int dot_pos = email.IndexOf( "." );

								if( first_name.Length < 1 ) missing += "First Name, ";
								if( last_name.Length < 1 ) missing += " Last Name, ";
								if( email.Length < 1 || at_pos == -1 || dot_pos == -1 ) missing += " Email Address, ";
								if( password.Length < 1 ) missing += " Password, ";
								if( nickname.Length < 1 ) missing += " Highscore Name, ";

								if( missing != String.Empty ){
									// The last two characters, a trailing comma and space, become
									// a period: with only Last Name empty, ' Last Name, ' becomes
									// ' Last Name.'.
									missing = missing.Substring( 0, missing.Length - 2 ) + ".";
									message = "Please enter your " + missing;
								}else{
									// Runs only when nothing is missing; validateRegistration then
									// sets validating, which swaps this button for its progress
									// text.
									StartCoroutine( validateRegistration() );
								}
							}
						}else{
							GUILayout.Label( validatingtext );
						}
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 4 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 185, 376, 34 ), mainTitle );
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Authentication Problem!", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 20 );
					GUILayout.Label( "We are sorry but there are no free licenses available for that Serial Number.", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.Label( "If you believe this is incorrect, please email us at", "labelC" );
					GUILayout.Space( 20 );
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( support_email, GUILayout.Width( 200 ), GUILayout.Height( 30 ) ) )
							Application.OpenURL( "mailto:" + support_email );
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( "Quit", GUILayout.Width( 100 ), GUILayout.Height( 30 ) ) )
							Application.Quit();
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 5 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 185, 376, 34 ), mainTitle );
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Authentication Problem!", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 20 );
					GUILayout.Label( "Our license server says this Serial has been BLACKLISTED.", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.Label( "If you believe this is incorrect, please email us at", "labelC" );
					GUILayout.Space( 20 );
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( support_email, GUILayout.Width( 200 ), GUILayout.Height( 30 ) ) )
							Application.OpenURL( "mailto:" + support_email );
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( "Quit", GUILayout.Width( 100 ), GUILayout.Height( 30 ) ) )
							Application.Quit();
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 99 ){
			GUI.DrawTexture( new Rect( Screen.width / 2 - 188, Screen.height / 2 - 185, 376, 34 ), mainTitle );
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Authentication Problem!", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 20 );
					GUILayout.Label( "We have encountered a problem when trying to authenticate your License.", "labelC" );
					GUILayout.Space( 10 );
					GUILayout.Label( message, "messagelbl" );
					GUILayout.Space( 10 );
					GUILayout.Label( "If you believe this is incorrect, please email us at", "labelC" );
					GUILayout.Space( 20 );
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( support_email, GUILayout.Width( 200 ), GUILayout.Height( 30 ) ) )
							Application.OpenURL( "mailto:" + support_email );
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						if( GUILayout.Button( "Quit", GUILayout.Width( 100 ), GUILayout.Height( 30 ) ) )
							Application.Quit();
						GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
					GUILayout.Space( 15 );
				GUILayout.EndVertical();
			GUILayout.EndArea();
		}else if( status == 101 ){
			GUILayout.BeginArea( new Rect( Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300 ), "Thanks for registering!", "window" );
				GUILayout.BeginVertical();
					GUILayout.Space( 10 );
					GUILayout.Label( "You are now registered.\n\nPlease quit and restart to begin playing.", "labelC" );
				GUILayout.EndVertical();
			GUILayout.EndArea();
			// Placed with absolute coordinates, 100 pixels below the screen centre, which falls
			// inside the lower part of the 300-high area drawn above.
			if( GUI.Button( new Rect( Screen.width / 2 - 75, Screen.height / 2 + 100, 150, 30 ), "Quit" ) )
				Application.Quit();
		}
	}

	/// <summary>
	/// Started from the Validate click after the local length checks; it ends by reloading the
	/// setup scene, changing status, or just clearing validating so the buttons return.
	/// </summary>
	public virtual IEnumerator validateSerial ()
	{
		validating = true;
		message = String.Empty;
		validating = true;

		// The result is typed as object and compared with 'none'; when it is 'none' nothing is
		// posted and only the progress text changes.
		object current_mac = SetupHS.SetUpTheHS();
		if( !object.Equals( current_mac, "none" ) ){
			validatingtext = "Connecting to Quamelin Server...";
			yield return new WaitForSeconds( 1f );
			// Because the value is an object, Replace and AddField are called through
			// UnityRuntimeServices; hyphens are removed before it is posted as txtMac.
			current_mac = UnityRuntimeServices.Invoke(current_mac,"Replace",new object[] {"-",String.Empty}, typeof(MonoBehaviour));

			string url = "https://games.quamelin.example/register/validateserial.ashx";
			
			WWWForm postForm = new WWWForm();
			postForm.AddField( "txtSerial", serial );
			postForm.AddField( "txtGameId", gameID );
			UnityRuntimeServices.Invoke(postForm,"AddField",new object[] {"txtMac",current_mac}, typeof(MonoBehaviour));
			
			float timeOutTimer = 0.0f;
			WWW sr = new WWW(url,postForm);
			validatingtext = "Validating your Serial Number...";

			// Polls each frame until the download completes or about 10 seconds of frame time have
			// passed, roughly 600 frames at 60 fps.
			while(sr.progress < 1 && timeOutTimer < 10)
			{
				timeOutTimer += Time.deltaTime;
				yield return null;
			}
			// On a transport error only validating is cleared, so the entry window returns with
			// the try already counted.
			if(sr.error != null) 
			{ 
				Debug.Log(sr.error);
				validating = false;
			}else if( sr.isDone && sr.text.Length > 1 ){
				if( sr.text != GameManager.userid ){
					// A new id is accepted only when DHS.GetMac, given the id and the machine
					// value, returns non-zero; otherwise the mismatch window (99) is shown.
					if( DHS.GetMac( sr.text, SetupHS.SetUpTheHS(), String.Empty ) != 0 ){
						GameManager.userid = sr.text;
						PlayerPrefs.SetString( "userid", GameManager.userid );
						PlayerPrefs.SetString( "iWoz", serial );
						GameManager.iWoz = serial;
						validatingtext = "Writing Registation Details";
						yield return new WaitForSeconds( 1f );
						// Waits a frame at a time until both keys are present, so the scene is
						// reloaded only after both keys exist again following their deletion in
						// Awake.
						while( !PlayerPrefs.HasKey( "userid" ) || !PlayerPrefs.HasKey( "iWoz" ) ){
							yield return null;
							GameManager.instance.dprint( "Writing..." );
						}
						GameManager.instance.dprint( "Registrations details written" );
						GameManager.DEMO = false;
						StartCoroutine( restartGame() );
					}else{
						status = 99;
						validatingtext = String.Empty;
						message = "Error: Your license information doesnt match. Please login to your account on the Quamelin Website and reset your license. \n\nYou will need the email address and the password you chose when you purchased or registered your game the first time.";
					}
				}else{
					// Reply equal to the stored user id: only the serial is updated if it changed,
					// then the same write-and-restart path runs.
					validatingtext = "Serial Number Valid";
					if( serial != GameManager.iWoz ){
						PlayerPrefs.SetString( "iWoz", serial );
						GameManager.iWoz = serial;
					}
					validatingtext = "Writing Registation Details";
					yield return new WaitForSeconds( 1f );
					while( !PlayerPrefs.HasKey( "userid" ) || !PlayerPrefs.HasKey( "iWoz" ) ){
						yield return null;
						GameManager.instance.dprint( "Writing..." );
					}
					GameManager.instance.dprint( "Registrations details written" );
					GameManager.DEMO = false;
					StartCoroutine( restartGame() );
				}
			}else{
				// Either the download did not complete within the timeout or the reply is at most
				// one character long.
				validating = false;
				if( sr.text.Length > 0 ){
					status = int.Parse( sr.text );
					// A reply of '0' or '1' counts as a failed attempt: 0 keeps the entry window,
					// 1 shows the problem window; 2 to 98 switch to the matching window.
					if( status < 2 || status > 98 ){
						message = "Incorrect Serial Number ";
						num_tries++;
					}
				}else{
					// An empty reply is treated as a timeout and shows window 99.
					validatingtext = "Timeout Connecting to Server";
					status = 99;
				}
			}
			postForm = null;
			sr = null;
		}else{
			// Nothing is posted and validating stays true, so the button row keeps showing this
			// text.
			validatingtext = "Unable to Validate this machine. No MAC Address found.";
		}
	}

	///Registration Details///
	public virtual IEnumerator validateRegistration ()
	{
		// Posts the registration request; unlike validateSerial it waits for the response with no
		// time limit.
		validatingtext = "Attempting Registration...";
		message = String.Empty;
		validating = true;
		
		object current_mac = SetupHS.SetUpTheHS();
		current_mac = UnityRuntimeServices.Invoke(current_mac,"Replace",new object[] {"-",String.Empty}, typeof(MonoBehaviour));
	
		string url = "https://games.quamelin.example/register/register.ashx";

		WWWForm postForm = new WWWForm();
		postForm.AddField( "txtSerial", serial );
		postForm.AddField( "txtGameId", gameID );
		UnityRuntimeServices.Invoke(postForm,"AddField",new object[] {"txtMac",current_mac}, typeof(MonoBehaviour));
		postForm.AddField( "txtFirstName", first_name );
		postForm.AddField( "txtLastName", last_name );
		postForm.AddField( "txtEmail", email );
		postForm.AddField( "txtPassword", password );
		postForm.AddField( "txtPlayerName", nickname );
		// Only the Windows player sends 'windows'; every other runtime platform is reported as
		// 'osx'.
		if( Application.platform == RuntimePlatform.WindowsPlayer )
			postForm.AddField( "txtPlatform", "windows" );
		else
			postForm.AddField( "txtPlatform", "osx" );

		WWW verifyPHP = new WWW( url, postForm );
		
		// Yielding the WWW object suspends the coroutine until the request finishes.
		yield return verifyPHP;
		
		if(verifyPHP.error != null) 
		{ 
			Debug.Log(verifyPHP.error);
			validating = false;
		}else{
			if( verifyPHP.text.Length > 1 ){
				// A reply of exactly 47 characters is stored as the user id together with the high
				// score name and serial, then the game restarts.
				if( verifyPHP.text.Length == 47 ){	/// It's an ID!
					PlayerPrefs.SetString( "userid", verifyPHP.text );
					PlayerPrefs.SetString( "uname", nickname );
					PlayerPrefs.SetString( "iWoz", serial );
					validatingtext = "Writing Registation Details";
					GameManager.instance.dprint( "Writing registration details to registry after registration" );
					yield return new WaitForSeconds( 1f );
					while( !PlayerPrefs.HasKey( "userid" ) || !PlayerPrefs.HasKey( "iWoz" ) ){
						yield return null;
						GameManager.instance.dprint( "Writing..." );
					}
					GameManager.instance.dprint( "Registrations details written" );
					GameManager.DEMO = false;
					StartCoroutine( restartGame() );
				}else{ /// Sorry man, but it's not for this game!
					// Any other reply longer than one character only restores the buttons, leaving
					// the status and message unchanged.
					validating = false;
				}
			}else{
				// A one-character reply such as '4' becomes the new status, switching to that
				// window.
				status = int.Parse( verifyPHP.text );
				validating = false;
			}
		}
		postForm = null;
		verifyPHP = null;
	}

	public virtual IEnumerator restartGame ()
	{
		// Destroy takes effect at the end of the frame, so the loop yields and checks again until
		// no object named GameManager remains, removing the two companion objects alongside it.
		while( GameObject.Find( "GameManager" ) ){
			GameObject.Destroy( GameObject.Find("GameManager") );
			GameObject.Destroy( GameObject.Find("GamepadController") );
			GameObject.Destroy( GameObject.Find("TitleTrack") );
			yield return null;	
		}
		// The setup scene is loaded only after the persistent objects are gone, so it starts with
		// fresh instances.
		Application.LoadLevel( "_Setup" );
	}
}
