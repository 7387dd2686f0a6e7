/*
 * Destroys its object once the emitter has passed 150 particles and then dropped below 10.
 */
using UnityEngine;

[System.Serializable]
public class bonus_particles_teleport: MonoBehaviour {
	bool done;
	void Update () {
		if(transform.particleEmitter.particleCount > 150)	done = true;
		if(transform.particleEmitter.particleCount < 10 && done) Destroy (transform.gameObject);
	}
	public void Main() {}
}
