/*
 * Simulates one raycast wheel on a car. Each physics step it casts a ray from the wheel along
 * car.down. On a hit, it turns compression into a spring force, damps vertical motion, applies
 * smoothed forward and sideways friction at the contact point, and passes the forward speed
 * mismatch to the car's motor when the wheel is driven. Main must run before Start and
 * FixedUpdate, because it caches the root rigidbody, the "Graphic" child and the circumference
 * they use. Off the ground, the graphic hangs at full suspension range and wheeloff is set, so the
 * next landing plays the tyre sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Wheel : MonoBehaviour {
	//suspension
	public float mass = 1;
	public float wheelRadius;
	public float suspensionRange;
	public float suspensionForce;
	public float suspensionDamp;
	public float compressionFrictionFactor;
	//side
	public float sidewaysFriction;
	public float sidewaysDamp;
	public float sidewaysSlipVelocity;
	public float sidewaysSlipForce;
	public float sidewaysSlipFriction;
	public float sidewaysStiffnessFactor;
	//forward
	public float forwardFriction;
	public float forwardSlipVelocity;
	public float forwardSlipForce;
	public float forwardSlipFriction;
	public float forwardStiffnessFactor;
	//other
	public float frictionSmoothing = 1f;
	
	
	
	//privates
	private RaycastHit hit;
	
	private Rigidbody parent;
	
	private Transform graphic;
	private float wheelCircumference;
	
	
	private float usedSideFriction;
	private float usedForwardFriction;
	private float sideSlip;
	private float forwardSlip;
	
	public bool wheeloff = false;
	ParticleEmitter wheelieParticlesE;
	
	//car stuff
	public Car car;
	public bool driven = false;
	public float speed = 0;
	public Transform mySkidMark;
	public WheelSkids mySkidTrail;
	
	
	// improve performance
	int oldWheelie = 0;
	Transform myT;
	float TfrictionSmoothing;
	Vector3 suspensionVelocity;
	
	// BEGIN
	void Start () {
		myT = transform;
		if(graphic.Find("CarPartiles_Wheels")) 
			wheelieParticlesE = graphic.Find("CarPartiles_Wheels").particleEmitter;
	}
	
	// UPDATE LOOP
	void FixedUpdate () {
		if(GameManager.pausing || !GameManager.can_start) return;
		
		
		Vector3 myTpos = myT.position;
		// The ray reaches suspensionRange+wheelRadius, so ground farther away than that counts as
		// airborne.
		if(Physics.Raycast(myT.position, car.down, out hit, suspensionRange+wheelRadius, car.mask.value)) {
			// Only colliders whose name contains "Level" clear the jump, reset and mirror flags
			// and pull the skid mark down onto the surface.
			if(hit.transform.name.IndexOf("Level") > -1){ 
				GameManager.jumping = false;
				GameManager.resetting = false;
				GameManager.mirroring = false;
			
			
				if(mySkidMark) {
					mySkidMark.localPosition = new Vector3(0,0,0);
					Vector3 skidPosition = mySkidMark.position;
					skidPosition.y = hit.point.y + 0.01f;
					mySkidMark.position = skidPosition;
				}
			}
			
			if(wheeloff){
				wheeloff = false;
				car.playTyreSound();
			}
			Vector3 pointVelocity;
			
			//calculate suspension force
			pointVelocity = parent.GetPointVelocity(hit.point);
			TfrictionSmoothing = Time.deltaTime / frictionSmoothing;
			// Compression ratio: 1 at zero distance, 0 at full ray length; e.g. range 0.5 plus
			// radius 0.5 with a hit at 0.25 gives 0.75.
			float distanceForce = 1 - (hit.distance / (suspensionRange+wheelRadius));
			Vector3 suspensionF = -car.down * distanceForce * suspensionForce;
			
			
			

			//donut luck for the physicsmathmagic creator ^^
			Vector3 velocityL_suspension = myT.InverseTransformDirection(pointVelocity);
			Vector3 velocityD_suspension = velocityL_suspension;
			//remove moving directions
			velocityD_suspension.z = velocityD_suspension.x = 0;
			suspensionVelocity = myT.TransformDirection(velocityD_suspension);
			Vector3 damping = suspensionVelocity * -suspensionDamp;
			//my magic, deaf to anything else
			
			
			//z, aka forward
			Vector3 velocityL = velocityL_suspension;
			
			// Mismatch between the contact's forward velocity and the wheel's own speed; it drives
			// both the friction force and the motor feedback.
			float deltaV = velocityL.z - speed;
			
			// Squaring the slip makes small slip barely loosen grip: a slip of 0.5 moves only 25%
			// toward the slip friction.
			float targetFrictionF = Mathf.Lerp(forwardFriction,forwardSlipFriction,forwardSlip * forwardSlip);
			// compressionFrictionFactor 0 ignores compression; 1 scales friction fully by
			// distanceForce.
			targetFrictionF = Mathf.Lerp(targetFrictionF, targetFrictionF*distanceForce, compressionFrictionFactor);
			
			// Mathf.Lerp clamps t to 0..1, so a smoothing time longer than the step eases friction
			// in over several steps.
			usedForwardFriction = Mathf.Lerp(usedForwardFriction,targetFrictionF,TfrictionSmoothing);
			
			Vector3 frictionF = myT.TransformDirection(new Vector3(0,0,-deltaV))*usedForwardFriction;
			// The slip stored here sets next step's friction target, blending force-based and
			// velocity-based slip by forwardStiffnessFactor.
			forwardSlip = Mathf.Lerp(frictionF.magnitude / forwardSlipForce,deltaV / forwardSlipVelocity,forwardStiffnessFactor);
			
			
			
			//x, aka sidewards
			float deltaX = velocityL.x;
			
			float targetFrictionS = Mathf.Lerp(sidewaysFriction,sidewaysSlipFriction,sideSlip * sideSlip);
			targetFrictionS = Mathf.Lerp(targetFrictionS, targetFrictionS*distanceForce, compressionFrictionFactor);
			
			// A zero smoothing time is tested here, so sideways friction jumps straight to its
			// target.
			if(frictionSmoothing > 0) usedSideFriction = Mathf.Lerp(usedSideFriction, targetFrictionS, Time.deltaTime / frictionSmoothing); else usedSideFriction = targetFrictionS;
			
			
			
			
			Vector3 frictionS = myT.TransformDirection(new Vector3(-deltaX,0,0))*usedSideFriction;
			
			sideSlip = Mathf.Lerp(frictionS.magnitude / sidewaysSlipForce,deltaX / sidewaysSlipVelocity,sidewaysStiffnessFactor);
			
			
			//visual dampening
			Vector3 velocityL2 = velocityL_suspension;
			velocityL2.x=velocityL2.z=0;
			Vector3 dampingVelocity = myT.TransformDirection(velocityL2);
			
			
			Vector3 damping2 = dampingVelocity * -sidewaysDamp;
			
			//apply forces, where wheel touches
			parent.AddForceAtPosition(suspensionF+frictionF*GameManager.nitro+frictionS+damping+damping2, hit.point);
			//motor
			if(driven) 
				car.AddForceOnMotor(deltaV * usedForwardFriction * Time.deltaTime);
			else
				speed += deltaV;
			graphic.position = myTpos + car.down *( hit.distance-wheelRadius);
		} else {
			
			//slowly straighten wheel optically
			skidWheel(false);
			graphic.position = myTpos + car.down * (suspensionRange);
			wheeloff = true;
		}
		
		//rotate wheel optically
		graphic.Rotate(360*(speed/wheelCircumference) * Time.deltaTime, 0, 0);
		//particle emitter for wheelie
	
		if(GameManager.Wheelie > oldWheelie){
			oldWheelie = GameManager.Wheelie;
			if(wheelieParticlesE)
				StartCoroutine(wheelieParticles());
		}
		
		
	}
	
	
	// MISC ************
	public IEnumerator wheelieParticles() {
		car.playWheelie();
		wheelieParticlesE.emit = true;
		yield return new WaitForSeconds(0.4f);
		wheelieParticlesE.emit = false;
	}
	
	/// <summary>
	/// Turning off only touches a trail that is already emitting.
	/// </summary>
	public void skidWheel(bool on) { //controling "skid sound"
		if(mySkidTrail) {
			if(on) {
				mySkidTrail.emitTime = 1;
				mySkidTrail.emit = true;
			} else if(mySkidTrail.emit) {
				mySkidTrail.emit = false;
				mySkidTrail.emitTime = 0;
			}
		}
	}
	
	// MAIN
	public void Main() {
		// Forces go to the rigidbody on the hierarchy root, so every wheel pushes the same vehicle
		// body.
		parent = transform.root.rigidbody;
		graphic = transform.FindChild("Graphic");
		wheelCircumference = wheelRadius * Mathf.PI *2;
	}
}
