/*
 * On trigger entry, plays the root animation and ignores further entries for the next two seconds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Level4_Paddles : MonoBehaviour {
	private bool paddles = false;
	public virtual IEnumerator OnTriggerEnter ( Collider other  ) {
		if ( !paddles  ) {
			paddles = true;
			this.transform.root.animation.Play();
			yield return new WaitForSeconds(2.0f);
			paddles = false;
		}
		yield break;
	}
}
