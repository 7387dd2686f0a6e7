/*
 * Runs a lever that raises or lowers a gate when something enters its trigger. Each entry plays a
 * lever animation and sound, then starts a coroutine that slides the gate up or down. triggerOK
 * blocks further entries until that coroutine finishes its six-second pause, and only then is
 * lever flipped to record the new gate state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level7_Lever : MonoBehaviour
{

	public Collider ignore;
	public GameObject gate;
	public GameObject leverGO;

	public AudioClip leverSound;
	public AudioClip gateSound;

	private bool lever;

	private bool triggerOK;

	public Level7_Lever()
	{
		triggerOK = true;
	}

	public virtual void Start()
	{
		// Stops the ignore collider from physically colliding with this object's own collider.
		Physics.IgnoreCollision(ignore, collider);
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		if (triggerOK)
		{
			// Cleared first, so entries during the animation and the gate move are ignored.
			triggerOK = false;
			if (!lever)
			{
				leverGO.animation.Play("Lever_Down");
				audio.clip = leverSound;
				if (GameManager.instance.can_sfx())
				{
					audio.Play();
				}
				StartCoroutine(openGate());
			}
			else
			{
				leverGO.animation.Play("Lever_Up");
				audio.clip = leverSound;
				if (GameManager.instance.can_sfx())
				{
					audio.Play();
				}
				StartCoroutine(closeGate());
			}
		}
	}

	public virtual void OnTriggerExit(Collider collision)
	{
	}

	public virtual IEnumerator openGate()
	{
		yield return new WaitForSeconds(1);
		audio.clip = gateSound;
		// Lerp never reaches its target exactly, so the gate aims for 21 and the loop ends at 20.
		// At 60 fps, deltaTime*2 is about 0.033, so each frame closes about 3% of the remaining
		// gap.
		while (!(gate.transform.position.y >= 20) && !lever)
		{
			if (!audio.isPlaying && GameManager.instance.can_sfx())
			{
				audio.Play();
			}
			Vector3 vector = gate.transform.position;
			vector.y = UnityEngine.Mathf.Lerp(gate.transform.position.y, 21, UnityEngine.Time.deltaTime * 2);
			gate.transform.position = vector;
			yield return null;
		}
		if (audio.isPlaying)
		{
			audio.Stop();
		}
		yield return new WaitForSeconds(6);
		// The state flips only after the wait, so lever stays false for the whole opening loop.
		lever = true;
		triggerOK = true;
	}

	public virtual IEnumerator closeGate()
	{
		yield return new WaitForSeconds(1);
		audio.clip = gateSound;
		while (!(gate.transform.position.y <= -0.5f) && lever)
		{
			if (!audio.isPlaying && GameManager.instance.can_sfx())
			{
				audio.Play();
			}
			Vector3 vector = gate.transform.position;
			vector.y = UnityEngine.Mathf.Lerp(gate.transform.position.y, -1, UnityEngine.Time.deltaTime * 2);
			gate.transform.position = vector;
			yield return null;
		}
		if (audio.isPlaying)
		{
			audio.Stop();
		}
		yield return new WaitForSeconds(6);
		lever = false;
		triggerOK = true;
	}

	public virtual void Main()
	{
	}
}
