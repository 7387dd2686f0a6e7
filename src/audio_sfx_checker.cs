/*
 * In Awake, starts the attached audio if effects are allowed, otherwise stops it if playing.
 */
using UnityEngine;

[System.Serializable]
public class audio_sfx_checker: MonoBehaviour {
	
	void Awake () {
		if(GameManager.instance && audio && GameManager.instance.can_sfx()) {
			if(!audio.isPlaying) 
				audio.Play();
		}
		else if(audio && audio.isPlaying)
			audio.Stop();
	}
	public void Main() {}
}
