/*
 * Keys 1–4 change the sibling DepthOfFieldEffect's focal distance and range by 5 units per second.
 * Both values are shown in a small on-screen box to one decimal place.
 */
using UnityEngine;

[System.Serializable]
public class DOFGui : MonoBehaviour {
	
	void OnGUI () {
		DepthOfFieldEffect dof = GetComponent<DepthOfFieldEffect>();
		GUILayout.BeginArea (new Rect (5, 5, 250, 80), GUI.skin.window);
		GUILayout.Label ("Focal distance (1/2 to change): " + dof.focalDistance.ToString ("f1"));
		GUILayout.Label ("Focal range (3/4 to change): " + dof.focalRange.ToString ("f1"));
		GUILayout.EndArea ();
	}
	
	void Update () {
		DepthOfFieldEffect dof = GetComponent<DepthOfFieldEffect>();
		float dt = Time.deltaTime;
		if (Input.GetKey ("1"))
			dof.focalDistance -= 5 * dt;
		
		if (Input.GetKey ("2"))
			dof.focalDistance += 5 * dt;
		
		if (Input.GetKey ("3"))
			dof.focalRange -= 5 * dt;
		
		if (Input.GetKey ("4"))
			dof.focalRange += 5 * dt;
		
		// Clamping after the key changes keeps the values in range even when a frame's step
		// overshoots. For example, a distance of 1.02 minus 0.08 ends at 1.
		dof.focalDistance = Mathf.Clamp (dof.focalDistance, 1f, 15f);
		dof.focalRange = Mathf.Clamp (dof.focalRange, 1f, 30f);
	}
}
