/*
 * Plays the GUITexture's movie, keeps the AudioSource playing while the movie runs, then loads
 * levelToLoad after levelLoadDelay seconds. A click, Enter, Return or Escape loads it at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUITexture))]
public class PlayIntroMovie : MonoBehaviour {
	public string levelToLoad;
	public float levelLoadDelay;
	
	void Start () {
		// The stopped audio restarts on the coroutine's first pass while the movie is playing.
		audio.Stop ();
		((MovieTexture)guiTexture.texture).Play ();
		
		StartCoroutine (WaitForAudioToFinish ());
	}
	void Update () {
		if (Input.GetKey ("mouse 0"))
			Application.LoadLevel (levelToLoad);

		if (Input.GetKey ("enter"))
			Application.LoadLevel (levelToLoad);

		if (Input.GetKey ("return"))
			Application.LoadLevel (levelToLoad);

		if (Input.GetKey ("escape"))
			Application.LoadLevel (levelToLoad);
	}
	
	public IEnumerator WaitForAudioToFinish () {
		while (((MovieTexture)guiTexture.texture).isPlaying) {
			if (!audio.isPlaying)
				audio.Play ();
			
			yield return null;
		}

		// If input already loaded the level, this load is not reached in the old scene.
		yield return new WaitForSeconds (levelLoadDelay);
		Application.LoadLevel (levelToLoad);
	}
}
