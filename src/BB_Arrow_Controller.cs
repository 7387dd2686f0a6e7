/*
 * Shows a see-through arrow only in game mode 3. Each frame it watches the SmoothFollow camera's
 * cam value: on entering view 3 the arrow moves 9 units along local x and fades, and leaving view
 * 3 undoes both. camChange holds the last handled view and starts at the default camera option.
 */
using UnityEngine;

[System.Serializable]
public class BB_Arrow_Controller : MonoBehaviour {
	public SmoothFollow camScript;
	public Vector3 startPos;

	private int camChange;
	private Transform myT;
	private Renderer myR;
	
	void Start () {
		myT = transform;
		myR = renderer;
		if (GameManager.gameModeNum == 3) {
			gameObject.active = true;
			Color color = myR.material.color;
			color.a = 0.8f;
			myR.material.color = color;
			camScript = Camera.main.gameObject.GetComponent<SmoothFollow>();
			startPos = myT.position;
			camChange = GameManager.opt_def_camera;
		} else {
			Color color = myR.material.color;
			color.a = 1.0f;
			myR.material.color = color;
			// Outside mode 3 the object is deactivated, so its Update does not run.
			gameObject.active = false;
		}
	}
	
	void Update () {
		if (camScript) {
			// Setting camChange to 3 makes the shift and fade happen once per entry, not every
			// frame.
			if (camScript.cam == 3 && camScript.cam != camChange) {
				Vector3 pos = myT.localPosition;
				pos.x = myT.localPosition.x + 9;
				myT.localPosition = pos;
				Color color = myR.material.color;
				color.a = 0.2f;
				myR.material.color = color;
				camChange = 3;
			} else if (camChange == 3 && camScript.cam != 3 && camScript.cam != camChange) {
				Vector3 pos = myT.localPosition;
				pos.x = myT.localPosition.x - 9;
				myT.localPosition = pos;
				Color color = myR.material.color;
				color.a = 0.8f;
				myR.material.color = color;
				camChange = camScript.cam;
			}
		}
	}
}
