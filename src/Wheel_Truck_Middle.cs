/*
 * Every frame, copies a reference wheel's local position, moved 0.05 along z, and its rotation
 * onto this wheel's "Graphic" child. Whenever the wheelie count rises, it plays a 0.4-second
 * particle burst. Main must run first to cache the graphic and its emitter.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wheel_Truck_Middle : MonoBehaviour {
	public Transform wheel_to_match;
	Transform graphic;
	int oldWheelie = 0;
	ParticleEmitter pE;

	void Update () {
		Vector3 position = wheel_to_match.localPosition;
		position.z += 0.05f;
		graphic.localPosition = position;
		graphic.transform.rotation = wheel_to_match.rotation;
		
		if(GameManager.Wheelie > oldWheelie){
			oldWheelie = GameManager.Wheelie;
			StartCoroutine(wheelieParticles());
		}
	}

	// MISC ************
	public IEnumerator wheelieParticles() {
		if(pE){
			pE.emit = true;
			yield return new WaitForSeconds(0.4f);
			pE.emit = false;
		}
	}


	public void Main() {
		graphic = transform.FindChild("Graphic");
		pE = graphic.Find("CarPartiles_Wheels").particleEmitter;
	}
}
