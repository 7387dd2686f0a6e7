/*
 * Mutes or restores all audio: a coroutine checks each frame for release of ToggleSound and flips
 * the listener volume between 0 and 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class audioAdjuster: MonoBehaviour {
	void Start () {
		StartCoroutine(VolToggle());
	}

	IEnumerator VolToggle() {
		while (true) {
			if(Input.GetButtonUp("ToggleSound")) {
				if(AudioListener.volume > 0)
					AudioListener.volume= 0;
				else
					AudioListener.volume = 1;
			}
			yield return null;
		}
	}
	
	public void Main() {}
}
