/*
 * Plays the object's animation after random waits of 1 to 7 whole seconds, skipping it while it
 * still plays.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Platform_Spin_Short : MonoBehaviour {
	public virtual IEnumerator move_platform () {
		while ( true ) {
			yield return new WaitForSeconds(Random.Range(1, 8));
			if ( !animation.isPlaying ) {
				animation.Play();
			}
		}
	}
	public virtual IEnumerator Main () {
		yield return StartCoroutine("move_platform");
	}
}
