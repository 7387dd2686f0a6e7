/*
 * Records the start-up date and time once, then draws three labels. They show the start date with
 * a note set only in December, the frozen start time, and the current time, which is rebuilt on
 * every GUI call.
 */
using UnityEngine;

[System.Serializable]
public class DateAndTime : MonoBehaviour {
	public int month;
	
	public System.DateTime moment;
	
	public string specialMonth;
	public string frozenTime;
	public string dateLong;
	
	void Start () {
		moment = System.DateTime.Now;
		month = moment.Month;
		// Day and month are padded to two digits, so day 5 of month 3 gives 05/03. Padding does
		// nothing to a four-digit year.
		dateLong = moment.Day.ToString ().PadLeft (2, '0') + "/" + moment.Month.ToString ().PadLeft (2, '0') + "/" + moment.Year.ToString ().PadLeft (2, '0');
		frozenTime = moment.Hour.ToString ().PadLeft (2, '0') + ":" + moment.Minute.ToString ().PadLeft (2, '0') + ":" + moment.Second.ToString ().PadLeft (2, '0');
		
		// In other months specialMonth stays null, and the label shows the date with a trailing
		// space.
		if (month == 12)
			specialMonth = "The Month of Xmas, unless you're Jewish";
	}
	
	void OnGUI () {
		moment = System.DateTime.Now;
		string timeActive = moment.Hour.ToString ().PadLeft (2, '0') + ":" + moment.Minute.ToString ().PadLeft (2, '0') + ":" + moment.Second.ToString ().PadLeft (2, '0');
		
		GUI.Label (new Rect (100, 50, 400, 30), dateLong + " " + specialMonth);
		GUI.Label (new Rect (100, 25, 400, 30), frozenTime);
		GUI.Label (new Rect (100, 75, 400, 30), timeActive);
	}
}
