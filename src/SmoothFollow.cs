/*
 * Drives a chase camera around a car in three modes selected by cam, which changeCamera steps
 * through. Start waits for target, caches the car's rigidbody and view distance, and sets amReady;
 * doLateUpdate does nothing until then or while paused. Mode 1 also moves the car's camLook,
 * camFollow and camParent helpers and uses the detached myTemp as a scratch transform for the look
 * rotation. Mode 2 trails the car's velocity heading from above, and mode 3 sits on targetPOV.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow : MonoBehaviour
{

	public Transform myTemp;
	public Transform target;
	public Rigidbody targetRB;
	public Transform targetCam;
	public Transform targetPOV;
	public Transform targetFollow;
	public Transform targetLook;
	public Vector3 tempLook;
	public int cam;
	private bool cam_change;
	public float targetHeight;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;
	public float turnFromInput;
	private float hDiff;
	private RaycastHit hit;
	public LayerMask mask;
	private bool starting;
	private bool checkingTrigger;
	public Car carLogic;
	private bool amReady;
	public Vector3 newPos;
	public float carTempViewDistance;
	private bool touching;
	private float tempheight;
	private float tempdist;
	public Transform myT;

	public SmoothFollow()
	{
		distance = 3.5f;
		height = 1.4f;
		heightDamping = 6f;
		rotationDamping = 6f;
		turnFromInput = 25f;
		mask = -1;
	}

	public virtual void Awake()
	{
		myT = transform;
	}

	public virtual IEnumerator Start()
	{
		cam = 1;
		myTemp.parent = null;
		while (!(bool)target) yield return null;
		carTempViewDistance = carLogic.carViewDistance;
		targetRB = target.rigidbody;
		amReady = true;
	}

	public virtual void doLateUpdate()
	{
		if (!amReady || GameManager.pausing) return;
		if (cam == 1)
		{
			// While airborne, the look and follow helpers ease back toward the car's local origin.
			if (carLogic.offGround)
			{
				carLogic.camLook.localPosition = Vector3.Lerp(carLogic.camLook.localPosition, Vector3.zero, Time.deltaTime);
				Vector3 followPos = carLogic.camFollow.localPosition;
				followPos.y = UnityEngine.Mathf.Lerp(carLogic.camFollow.localPosition.y, 0, Time.deltaTime);
				carLogic.camFollow.localPosition = followPos;
			}
			else
			{
				Vector3 lookPos = carLogic.camLook.localPosition;
				lookPos.x = UnityEngine.Mathf.Lerp(carLogic.camLook.localPosition.x, 30f, Time.deltaTime);
				carLogic.camLook.localPosition = lookPos;
				lookPos = carLogic.camLook.localPosition;
				lookPos.z = UnityEngine.Mathf.Lerp(carLogic.camLook.localPosition.z, 8f, Time.deltaTime);
				carLogic.camLook.localPosition = lookPos;
				// When reversing faster than 5 units, camParent rolls toward 180 at up to 500
				// degrees per second and the steering offsets are mirrored. Between -5 and 0 with
				// throttle held, neither branch runs, so the view keeps its current side.
				if (!(carLogic.motorSpeed >= -5))
				{
					Vector3 parentAngles = carLogic.camParent.localEulerAngles;
					parentAngles.z = UnityEngine.Mathf.Clamp(carLogic.camParent.localEulerAngles.z + (Time.deltaTime * 500), 0, 180);
					carLogic.camParent.localEulerAngles = parentAngles;
					lookPos = carLogic.camLook.localPosition;
					lookPos.y = UnityEngine.Mathf.Lerp(carLogic.camLook.localPosition.y, -20f * carLogic.steeringInput, Time.deltaTime);
					carLogic.camLook.localPosition = lookPos;
					Vector3 followPos = carLogic.camFollow.localPosition;
					followPos.y = UnityEngine.Mathf.Lerp(carLogic.camFollow.localPosition.y, -15f * carLogic.steeringInput * UnityEngine.Mathf.Abs(carLogic.motorInput), Time.deltaTime);
					carLogic.camFollow.localPosition = followPos;
				}
				else if (carLogic.motorSpeed >= 0 || carLogic.motorInput == 0)
				{
					Vector3 parentAngles = carLogic.camParent.localEulerAngles;
					parentAngles.z = UnityEngine.Mathf.Clamp(carLogic.camParent.localEulerAngles.z - (Time.deltaTime * 500), 0, 180);
					carLogic.camParent.localEulerAngles = parentAngles;
					lookPos = carLogic.camLook.localPosition;
					lookPos.y = UnityEngine.Mathf.Lerp(carLogic.camLook.localPosition.y, 20f * carLogic.steeringInput, Time.deltaTime);
					carLogic.camLook.localPosition = lookPos;
					Vector3 followPos = carLogic.camFollow.localPosition;
					followPos.y = UnityEngine.Mathf.Lerp(carLogic.camFollow.localPosition.y, 15f * carLogic.steeringInput * UnityEngine.Mathf.Abs(carLogic.motorInput), Time.deltaTime);
					carLogic.camFollow.localPosition = followPos;
				}
			}
			// When anything in mask lies between the camera and targetPOV, the view distance eases
			// toward 1 to pull the camera in; otherwise it eases back to the car's distance.
			if (Physics.CheckCapsule(myT.position, targetPOV.position, 0.1f, mask.value)) carTempViewDistance = Mathf.Lerp(carTempViewDistance, 1f, Time.deltaTime);
			else carTempViewDistance = Mathf.Lerp(carTempViewDistance, carLogic.carViewDistance, Time.deltaTime);
			// Uses world up while airborne or in a wheelie, so a tilted car does not tip the
			// camera's lift.
			if (carLogic.offGround || carLogic.wheelieTime > 0) newPos = targetFollow.position - (myT.forward * carTempViewDistance) + Vector3.up;
			else newPos = targetFollow.position - (myT.forward * carTempViewDistance) + target.up;
			myT.position = Vector3.Lerp(myT.position, newPos, Time.deltaTime * 10);
			myTemp.position = myT.position;
			myTemp.LookAt(targetLook, Vector3.up);
			Vector3 tempAngles = myTemp.eulerAngles;
			// An Euler x above 180 means pitched upward; the two ranges cap pitch at 45 degrees up
			// or down.
			if (!(myTemp.eulerAngles.x <= 180))
			{
				tempAngles.x = UnityEngine.Mathf.Clamp(myTemp.eulerAngles.x, 315, 360);
			}
			else
			{
				tempAngles.x = UnityEngine.Mathf.Clamp(myTemp.eulerAngles.x, 0, 45);
			}
			myTemp.eulerAngles = tempAngles;
			Vector3 angles = myT.eulerAngles;
			// Pitch eases slowly, yaw snaps to the look direction and roll is forced to 0, each
			// written back in turn.
			angles.x = UnityEngine.Mathf.LerpAngle(myT.eulerAngles.x, myTemp.eulerAngles.x, Time.deltaTime);
			myT.eulerAngles = angles;
			angles = myT.eulerAngles;
			angles.y = myTemp.eulerAngles.y;
			myT.eulerAngles = angles;
			angles = myT.eulerAngles;
			angles.z = 0;
			myT.eulerAngles = angles;
		}
		else if (cam == 2)
		{
			// A blocked view shrinks the height toward 4 and the distance toward 0. A clear view
			// regrows them by 1 and 2 units per second, up to height and distance.
			if (Physics.CheckCapsule(myT.position, targetPOV.position, 0.1f, mask.value))
			{
				tempheight = UnityEngine.Mathf.Clamp(tempheight - (hit.distance + 1), 4, height);
				tempdist = UnityEngine.Mathf.Clamp(tempdist - (hit.distance + 2), 0, distance);
			}
			else
			{
				tempheight = UnityEngine.Mathf.Clamp(tempheight + Time.deltaTime, 4, height);
				tempdist = UnityEngine.Mathf.Clamp(tempdist + (Time.deltaTime * 2), 0, distance);
			}
			float wantedRotationAngle = 0;
			// A sleeping rigidbody leaves the wanted angle at 0, so the camera swings toward world
			// yaw 0 rather than reading a zero velocity.
			if (!targetRB.IsSleeping()) wantedRotationAngle = Quaternion.LookRotation(targetRB.velocity).eulerAngles.y;
			float wantedHeight = target.position.y + tempheight;
			float currentRotationAngle = myT.eulerAngles.y;
			float currentHeight = myT.position.y;
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight + hDiff, heightDamping * Time.deltaTime);
			Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			Vector3 wantedPosition = targetCam.position;
			Vector3 lookTarget = wantedPosition;
			wantedPosition.y += targetHeight;
			// Pulls the camera back along the damped yaw by tempdist, e.g. yaw 90 and tempdist 6
			// place it 6 units toward world -x from targetCam.
			wantedPosition -= currentRotation * Vector3.forward * tempdist;
			myT.position = Vector3.Lerp(myT.position, wantedPosition, Time.deltaTime * 6);
			Vector3 position = myT.position;
			// The eased position's height is replaced by the separately damped currentHeight.
			position.y = currentHeight;
			myT.position = position;
			myT.LookAt(lookTarget);
		}
		else if (cam == 3)
		{
			// Mode 3 copies targetPOV exactly, with no smoothing.
			myT.position = targetPOV.position;
			myT.rotation = targetPOV.rotation;
		}
	}

	public virtual IEnumerator changeCamera()
	{
		// cam_change debounces switching, so a second call within 0.3 s does nothing.
		if (!cam_change)
		{
			cam_change = true;
			GameManager.instance.playMenuSound("Start");
			// Cycles through modes 1, 2 and 3, then back to 1.
			if (cam < 3) cam = cam + 1; else cam = 1;
			if (cam == 1)
			{
				targetHeight = 1f;
				distance = 4f;
				height = 1.5f;
				heightDamping = 10f;
				rotationDamping = 10f;
				turnFromInput = 25f;
				// Aligns the scratch transform with the camera, so mode 1's look calculation
				// starts from the current spot.
				myTemp.position = myT.position;
			}
			else if (cam == 2)
			{
				targetHeight = 7f;
				distance = 6f;
				// Seeds the working distance and height at their maxima, so mode 2 starts fully
				// pulled back.
				tempdist = distance;
				height = 7f;
				tempheight = height;
				heightDamping = 4f;
				rotationDamping = 4f;
				turnFromInput = 25f;
			}
			else if (cam == 3)
			{
			}
			yield return new WaitForSeconds(0.3f);
			cam_change = false;
		}
	}

	public virtual void Main()
	{
	}
}
