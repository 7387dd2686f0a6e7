/*
 * Lets the player bind named game inputs to joystick buttons and pick joystick axes for driving,
 * spin and drift, saves those bindings in PlayerPrefs, and answers button and axis queries for the
 * rest of the game. Awake builds the button lookup table and loads saved bindings. Update feeds
 * the static axis values each frame and, while configuring, captures whichever axis or button the
 * player moves. OnGUI draws the setup panel that drives the capture flags and a short on-screen
 * notice. The static methods all go through the single instance that Awake records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boo.Lang;
using UnityEngine;



[Serializable]
public class button
{
	
	public string InputName;

	public int ButtonNum;
	
	public button (){
	}
}
[Serializable]
public class GamepadController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; every static method dereferences it, so calling them before any Awake has run
	/// throws NullReferenceException.
	/// </summary>
	static public GamepadController instance;
	
	Rect setupRect;
	
	public Texture2D Driving_Input_Back;

	public Texture2D Spin_Input_Back;

	public Texture2D Drift_Input_Back;

	/// <summary>
	/// Display names, kept parallel to InputIDs: index i in one names the same input as index i in
	/// the other.
	/// </summary>
	public string[] InputNames;
	
	public string[] InputIDs;

	string message = string.Empty;

	/// <summary>
	/// Longest input name length minus 4, used to size the input buttons in the setup panel.
	/// </summary>
	int maxLength;

	bool configure;

	/// <summary>
	/// Index into InputNames of the input picked for binding; 99 means none is picked.
	/// </summary>
	int currentInput = 99;

	/// <summary>
	/// Indexed by joystick button number; each entry holds the index of the input bound to that
	/// button, or 99 when unbound.
	/// </summary>
	int[] buttons = new int[] {99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99};

	/// <summary>
	/// KeyCode recorded for a slot when it is bound; it is saved and loaded with the map, while
	/// button queries read i_buttons instead.
	/// </summary>
	int[] button_ids = new int[] {99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99};

	/// <summary>
	/// KeyCode for each joystick button number, filled by mapEnumButtons.
	/// </summary>
	int[] i_buttons = new int[20];

	int[] axis = new int[] {99, 99, 99, 99, 99, 99, 99, 99, 99};

	bool setAxisAccel;

	bool setAxisSteer;

	/// <summary>
	/// Axis bindings hold 1 to 8, read as the Input axis named "0" plus the number (3 reads "03");
	/// 99 means unbound.
	/// </summary>
	int axisAccel = 99;

	int axisSteer = 99;

	bool setAxisDriftX;

	bool setAxisDriftY;

	int axisDriftX = 99;

	int axisDriftY = 99;

	bool setAxisSpinX;

	bool setAxisSpinY;

	int axisSpinX = 99;

	int axisSpinY = 99;

	bool useGamepad;

	static public float inputAccel;

	static public float inputSteer;
	
	static public Vector2 inputDrift = Vector2.zero;
	
	static public Vector2 inputSpin = Vector2.zero;
	
	/// <summary>
	/// Seconds left for the bottom-left notice; OnGUI shows it only while this is above zero.
	/// </summary>
	float showtimer = 0;

	string showmessage = string.Empty;

	public Texture2D showicon;

	bool result;

	int axisNumber;

	
	
	
	public GamepadController (){
	}

	public virtual void  Awake (){
		instance = this;
		for (int i = 0; i < InputNames.Length; i++){
			if (InputNames[i].Length > maxLength){
				maxLength = InputNames[i].Length;
			}
		}
		// With a longest name of 12 characters this gives 8, so the input buttons are 8 × 22 = 176
		// pixels wide.
		maxLength -= 4;
		mapEnumButtons();
		loadButtonMap();
		loadAxis();
		// Centres the 600 × 440 setup panel on the screen.
		setupRect = new Rect((Screen.width / 2) - 300, (Screen.height / 2) - 250, 600, 440);
	}

	public virtual void  Update (){
		if (useGamepad){
			// A pair is read only when both of its axes are bound; acceleration and both Y values
			// are negated, so up or forward on the stick reads positive under the usual Unity axis
			// convention.
			if (axisAccel < 99 && axisSteer < 99){
				inputAccel = -Input.GetAxisRaw("0" + axisAccel);
				inputSteer = Input.GetAxisRaw("0" + axisSteer);
			}
			if (axisDriftX < 99 && axisDriftY < 99){
				inputDrift = new Vector2(Input.GetAxisRaw("0" + axisDriftX), -Input.GetAxisRaw("0" + axisDriftY));
			}
			if (axisSpinX < 99 && axisSpinY < 99){
				inputSpin = new Vector2(Input.GetAxisRaw("0" + axisSpinX), -Input.GetAxisRaw("0" + axisSpinY));
			}
		}
		
		if (!configure) return;
		
		// Only the first raised flag in this order is served; OnGUI disables the other axis
		// buttons while one is active, so normally only one is set.
		if (setAxisAccel){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				// An axis counts as chosen only when pushed nearly to its end, so small drift or
				// noise is not captured; Input is then reset after the capture.
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisAccel = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}else if (setAxisSteer){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisSteer = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}else if (setAxisDriftX){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisDriftX = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}else if (setAxisDriftY){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisDriftY = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}else if (setAxisSpinX){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisSpinX = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}else if (setAxisSpinY){
			for (axisNumber = 1; axisNumber < 9; axisNumber++){
				if (Mathf.Abs(Input.GetAxis("0" + axisNumber)) > 0.99f){
					axisSpinY = axisNumber;
					Input.ResetInputAxes();
				}
			}
		}
		
		// While an input is picked, every joystick button held this frame is bound to it through
		// setButton.
		if (currentInput != 99){
			for (int i = 0; i < i_buttons.Length; i++){
				if (Input.GetKey((KeyCode)i_buttons[i])){
					setButton(i);
				}
			}
		}
	}

	/// <summary>
	/// Binds the picked input to joystick button bt and saves the whole map at once. Any slot
	/// already holding the input is cleared first, so an input stays on one button: with input 3 on
	/// button 5, pressing button 2 leaves buttons[5] = 99 and buttons[2] = 3. An input already on
	/// button bt is replaced and becomes unbound.
	/// </summary>
	public virtual void  setButton ( int bt  ){
		for (int i = 0; i < buttons.Length; i++){
			if (buttons[i] == currentInput){
				buttons[i] = 99;
			}
		}
		buttons[bt] = currentInput;
		button_ids[bt] = i_buttons[bt];
		storeButtonMap();
	}

	/// <summary>
	/// Gives the name of the input bound to joystick button number button, or an empty string if
	/// none is.
	/// </summary>
	public virtual string returnInput ( int button  ){

		return (buttons[button] == 99) ? string.Empty : InputNames[buttons[button]];
	}

	public virtual void  OnGUI (){

		GUI.skin = GameManager.instance.mySkin;
		
		
		// Draws the notice at 70% opacity; the colour stays in GUI.color for the rest of this
		// pass.
		if (showtimer > 0){
			Color newColor = GUI.color;
			newColor.a = 0.7f;
			GUI.color = newColor;
			GUI.DrawTexture(new Rect(10, Screen.height - 42, 32, 32), showicon);
			GUI.Label(new Rect(50, Screen.height - 42, 200, 32), showmessage, "gameoptions");
		}
		if (!configure) return;
		if (message.Length > 0){
			GUI.Label(new Rect(10, 10, 500, 100), message);
		}
		if (InputNames.Length > 0){
			
			GUI.BeginGroup(setupRect);
			int i = 0;
			int j = 10;
			for (int input = 0; input < InputNames.Length; input++){
				// An input button stays clickable only when it is the picked one, or when nothing
				// is picked and no axis capture is running.
				if (currentInput == input || (currentInput == 99 && !setAxisAccel 
					&& !setAxisSteer && !setAxisSpinX && !setAxisSpinY && !setAxisDriftX && !setAxisDriftY)){
					GUI.enabled = true;
				}else{
					GUI.enabled = false;
				}

				if (GUI.Button(new Rect(j, 85 + (i * 40), maxLength * 22, 34), InputNames[input], "GP_Button")){
					GameManager.instance.playMenuSound("Normal");
					// Clicking the picked input again clears the selection, which ends button
					// capture in Update.
					if (currentInput == input){
						currentInput = 99;
					}else{
						currentInput = input;
					}
				}
				// Lists every joystick button currently bound to this input.
				for (int slot = 0; slot < buttons.Length; slot++){
					if (buttons[slot] == input){
						GUI.Label(new Rect((maxLength * 20) + j - 8, 85 + (i * 40), 140, 34), "Button #" + slot, "GP_toggle");
					}
				}
				i++;
				// After six rows the next input starts a new column 300 pixels to the right.
				if (i > 5){
					i = 0;
					j += 300;
				}

			}

			GUI.DrawTexture(new Rect(5, 327, 274, 108), Driving_Input_Back);

			// Each axis button is disabled while any other axis capture is running, so only one
			// capture flag can be set from the panel.
			GUI.enabled = (!setAxisSteer && !setAxisSpinX && !setAxisSpinY && !setAxisDriftX && !setAxisDriftY) ? true : false;
			
			if (GUI.Button(new Rect(10, 355, 150, 34), "Accel/Rev", "GP_Button")){

				setAxisAccel = !setAxisAccel;
				// Turning capture off writes all six axis bindings, not just this one.
				if (!setAxisAccel) storeAxis();
			}
			if (axisAccel == 99){
				GUI.Label(new Rect(140, 355, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(140, 355, 140, 34), "Axis #" + axisAccel, "GP_toggle");
			}

			GUI.enabled = (!setAxisAccel && !setAxisSpinX && !setAxisSpinY && !setAxisDriftX && !setAxisDriftY) ? true : false;
			
			if (GUI.Button(new Rect(10, 395, 150, 34), "Left/Right", "GP_Button")){

				setAxisSteer = !setAxisSteer;
				if (!setAxisSteer) storeAxis();
			}

			if (axisSteer == 99){
				GUI.Label(new Rect(140, 395, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(140, 395, 140, 34), "Axis #" + axisSteer, "GP_toggle");
			}


			GUI.DrawTexture(new Rect(305, 327, 274, 108), Spin_Input_Back);

			GUI.enabled = (!setAxisAccel && !setAxisSteer && !setAxisSpinX && !setAxisDriftX && !setAxisDriftY) ? true : false;			
			
			if (GUI.Button(new Rect(310, 355, 150, 34), "Forward/Back", "GP_Button")){

				setAxisSpinY = !setAxisSpinY;
				if (!setAxisSpinY) storeAxis();
			}

			if (axisSpinY == 99){
				GUI.Label(new Rect(440, 355, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(440, 355, 140, 34), "Axis #" + axisSpinY, "GP_toggle");
			}

			GUI.enabled = (!setAxisAccel && !setAxisSteer && !setAxisSpinY && !setAxisDriftX && !setAxisDriftY) ? true : false;
			
			if (GUI.Button(new Rect(310, 395, 150, 34), "Left/Right", "GP_Button")){

				setAxisSpinX = !setAxisSpinX;
				if (!setAxisSpinX) storeAxis();
			}

			if (axisSpinX == 99){
				GUI.Label(new Rect(440, 395, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(440, 395, 140, 34), "Axis #" + axisSpinX, "GP_toggle");
			}


			GUI.DrawTexture(new Rect(305, 210, 274, 108), Drift_Input_Back);

			GUI.enabled = (!setAxisAccel && !setAxisSteer && !setAxisSpinX && !setAxisDriftX && !setAxisSpinY) ? true : false;			
			
			if (GUI.Button(new Rect(310, 238, 150, 34), "Forward/Back", "GP_Button")){

				setAxisDriftY = !setAxisDriftY;
				if (!setAxisDriftY) storeAxis();
			}

			if (axisDriftY == 99){
				GUI.Label(new Rect(440, 238, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(440, 238, 140, 34), "Axis #" + axisDriftY, "GP_toggle");
			}

			GUI.enabled = (!setAxisAccel && !setAxisSteer && !setAxisSpinX && !setAxisDriftY && !setAxisSpinY) ? true : false;
			
			if (GUI.Button(new Rect(310, 278, 150, 34), "Left/Right", "GP_Button")){

				setAxisDriftX = !setAxisDriftX;
				if (!setAxisDriftX) storeAxis();
			}

			if (axisDriftX == 99){
				GUI.Label(new Rect(440, 278, 140, 34), "Not Set", "GP_toggle");
			}else{
				GUI.Label(new Rect(440, 278, 140, 34), "Axis #" + axisDriftX, "GP_toggle");
			}

			GUI.enabled = true;

			GUI.Label(new Rect(10, 30, 580, 50), "Click an INPUT you would like to set then Click the GamePad Button to assign to it.\nClick the INPUT again to save the assignment.", "gameoptions_center");

			GUI.EndGroup();
		}
	}
	
	static public void enableGamepad (){
		instance.useGamepad = true;
	}
	
	static public void disableGamepad (){
		instance.useGamepad = false;
	}
	
	/// <summary>
	/// Reports whether the button bound to the input id is held; an unknown or unbound id gives
	/// false. Each call also starts showButton, which shows a notice only when the result is true.
	/// </summary>
	static public bool StateButton ( string button  ){

		int j = instance.findInput(button);
		if (j < 99){
			instance.result = Input.GetKey((KeyCode)instance.i_buttons[j]);
			instance.StartCoroutine_Auto(instance.showButton(button, instance.result));
			return instance.result;
		}else{
			return false;
		}
	}
	
	static public bool StateButtonDown ( string button  ){

		int j = instance.findInput(button);
		if (j < 99){
			instance.result = Input.GetKeyDown((KeyCode)instance.i_buttons[j]);
			instance.StartCoroutine_Auto(instance.showButton(button, instance.result));
			return instance.result;
		}else{
			return false;
		}
	}
	
	static public bool StateButtonUp ( string button  ){

		int j = instance.findInput(button);
		if (j < 99){
			instance.result = Input.GetKeyUp((KeyCode)instance.i_buttons[j]);
			instance.StartCoroutine_Auto(instance.showButton(button, instance.result));
			return instance.result;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// On a true result, shows the input's name for half a second. While the button stays held,
	/// repeated calls set the timer back to 0.5, so the notice lasts as long as the button.
	/// </summary>
	public virtual IEnumerator showButton ( string id, bool doit  ){
		if (doit){
			for (int i = 0; i < InputIDs.Length; i++){
				if (InputIDs[i] == id){
					showtimer = 0.5f;
					showmessage = InputNames[i];
					// Pushes i past the end so the loop stops at the first matching id.
					i = 1000;
				}
			}
			
			while (showtimer > 0){
				yield return null;
				showtimer -= Time.deltaTime;
			}
			showtimer = 0;
			showmessage = string.Empty;
		}
	}
	
	/// <summary>
	/// Shows a four-second notice naming the input mode; the caller starts it as a coroutine.
	/// </summary>
	public virtual IEnumerator showGamepad ( bool gp  ){
		if (gp){
			showmessage = "Input set to GamePad...";
		}else{
			showmessage = "Input set to Mouse/Keyboard...";
		}
		showtimer = 4;
		while (showtimer > 0){
			yield return null;
			showtimer -= Time.deltaTime;
		}
		showtimer = 0;
		showmessage = string.Empty;
	}
	
	static public void Configure ( bool state  ){

		instance.configure = state;
	}
	static public bool Configuring (){

		return instance.configure;
	}

	/// <summary>
	/// Maps an input id to the joystick button it is bound on. With "fire" at index 0 of InputIDs
	/// and buttons[3] == 0 it returns 3, which StateButton turns into i_buttons[3]. It returns 99
	/// when the id is unknown or unbound, and the lowest button number if more than one slot holds
	/// the input.
	/// </summary>
	public virtual int findInput ( string item  ){


		for (int i = 0; i < InputIDs.Length; i++){
			if (InputIDs[i] == item){
				for (int j = 0; j < buttons.Length; j++){
					if (buttons[j] == i){
						return j;
					}
				}
			}
		}
		return 99;
	}

	public virtual void  mapEnumButtons (){

		// Slot n holds the KeyCode of joystick button n.
		i_buttons[0] = (int)KeyCode.JoystickButton0;
		i_buttons[1] = (int)KeyCode.JoystickButton1;
		i_buttons[2] = (int)KeyCode.JoystickButton2;
		i_buttons[3] = (int)KeyCode.JoystickButton3;
		i_buttons[4] = (int)KeyCode.JoystickButton4;
		i_buttons[5] = (int)KeyCode.JoystickButton5;
		i_buttons[6] = (int)KeyCode.JoystickButton6;
		i_buttons[7] = (int)KeyCode.JoystickButton7;
		i_buttons[8] = (int)KeyCode.JoystickButton8;
		i_buttons[9] = (int)KeyCode.JoystickButton9;
		i_buttons[10] = (int)KeyCode.JoystickButton10;
		i_buttons[11] = (int)KeyCode.JoystickButton11;
		i_buttons[12] = (int)KeyCode.JoystickButton12;
		i_buttons[13] = (int)KeyCode.JoystickButton13;
		i_buttons[14] = (int)KeyCode.JoystickButton14;
		i_buttons[15] = (int)KeyCode.JoystickButton15;
		i_buttons[16] = (int)KeyCode.JoystickButton16;
		i_buttons[17] = (int)KeyCode.JoystickButton17;
		i_buttons[18] = (int)KeyCode.JoystickButton18;
		i_buttons[19] = (int)KeyCode.JoystickButton19;
	}

	/// <summary>
	/// Saves 20 "input_keycode" pairs joined by commas, one per joystick button in order; an
	/// unbound button is written as "99_99" while its recorded KeyCode is still 99.
	/// </summary>
	public virtual void  storeButtonMap (){

		String storeme = string.Empty;
		for (int i = 0; i < 20; i++){
			if (i < 19){
				storeme += buttons[i] + "_" + button_ids[i] + ",";
			}else{
				storeme += buttons[i] + "_" + button_ids[i];
			}
		}
		PlayerPrefs.SetString("GamePadInputSettings", storeme);
	}

	public virtual void  loadButtonMap (){

		string pieces = string.Empty;
		if (PlayerPrefs.HasKey("GamePadInputSettings")){
			pieces = PlayerPrefs.GetString("GamePadInputSettings", string.Empty);
		}
		// A missing or empty key keeps the defaults, and a value with other than 20 pairs is
		// logged and ignored.
		if (pieces.Length > 0){
			string[] pairs = pieces.Split(',');
			if (pairs.Length != 20){
				Debug.Log("GAMEPAD Loading Error: Settings is wrong length");
			}else{
				string[] sub = null;
				for (int i = 0; i < 20; i++){
					// A pair without an underscore or with non-numeric text throws here, which
					// ends Awake before loadAxis runs.
					sub = pairs[i].Split('_');
					buttons[i] = int.Parse(sub[0]);
					button_ids[i] = int.Parse(sub[1]);
				}
			}
		}
	}

	public virtual void  loadAxis (){
		// A key that was never saved reads as 99, meaning unbound.
		axisAccel = PlayerPrefs.GetInt("axisAccel", 99);
		axisSteer = PlayerPrefs.GetInt("axisSteer", 99);
		axisDriftX = PlayerPrefs.GetInt("axisDriftX", 99);
		axisDriftY = PlayerPrefs.GetInt("axisDriftY", 99);
		axisSpinX = PlayerPrefs.GetInt("axisSpinX", 99);
		axisSpinY = PlayerPrefs.GetInt("axisSpinY", 99);
	}

	public virtual void  storeAxis (){
		PlayerPrefs.SetInt("axisAccel", axisAccel);
		PlayerPrefs.SetInt("axisSteer", axisSteer);
		PlayerPrefs.SetInt("axisDriftX", axisDriftX);
		PlayerPrefs.SetInt("axisDriftY", axisDriftY);
		PlayerPrefs.SetInt("axisSpinX", axisSpinX);
		PlayerPrefs.SetInt("axisSpinY", axisSpinY);
	}

	public virtual void  Main (){
	}
}
