/*
 * In Awake, sets the clip to spinner if effects are allowed, otherwise silence; it is left
 * unchanged without a GameManager instance.
 */
using UnityEngine;

[System.Serializable]
public class audioSpinnerSetup: MonoBehaviour {
	public AudioClip spinner;
	public AudioClip silence;
	void Awake () {
		if(GameManager.instance)
		if(GameManager.instance.can_sfx())
			audio.clip = spinner;
		else
			audio.clip = silence;
	}
	
	public void Main() {}
}
