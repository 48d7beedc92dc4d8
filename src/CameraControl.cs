/*
 * Moves a camera rig. Update handles mouse input: holding the right button enables the CameraLook
 * component, a left click on a Followable-tagged collider makes it the Target, and releasing the
 * middle button returns to DefaultTarget. FixedUpdate pulls the camera in along its local z when
 * geometry lies between rig and camera. It can also make the rig follow the target's position and
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class CameraControl : MonoBehaviour {

	public Transform Target;
	public Transform DefaultTarget;
	public Camera MainCamera;
	public float Speed;
	public bool DoSyncRotation;
	public bool DoSyncPosition;
	public Vector3 velocity = Vector3.zero;
	public bool Smart;
	public float TargetVelocity = 1;
	public float TargetVelocityCalculator = 0;
	public Vector3 TargetBuff1, TargetBuff2;
	public LayerMask CameraDebugRaycastMask;

	public void Update() {
		
		// CameraLook is looked up by name and must be on this object, or enabling it throws.
		if (Input.GetKeyDown("mouse 1")) {
			(this.gameObject.GetComponent("CameraLook") as MonoBehaviour).enabled = true;
		}
		
		if (Input.GetKeyUp("mouse 1")) {
			(this.gameObject.GetComponent("CameraLook") as MonoBehaviour).enabled = false;
		}

		if (Input.GetKeyDown("mouse 0")) {
			RaycastHit hit = new RaycastHit();
			
			Ray camray = MainCamera.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(camray, out hit)) {
				Debug.DrawLine(camray.origin, hit.point);
				// A hit on a collider with another tag leaves the target unchanged.
				if (hit.transform.tag == "Followable") {
					Target = hit.transform;
				}
			}
		}
		
		if (Input.GetKeyUp("mouse 2")) {
			Target = DefaultTarget;
		}
	}
	
	public void FixedUpdate() {
		RaycastHit hit = new RaycastHit();

		// Casts from the rig toward the camera, up to 5 units, against CameraDebugRaycastMask. A
		// hit 3 units away puts the camera at local z 2.8; with no hit it goes back to 5.
		if (Physics.Raycast(transform.position, (MainCamera.transform.position - transform.position) / Vector3.Distance(MainCamera.transform.position, transform.position), out hit, 5f, CameraDebugRaycastMask)) {
			var cameraPosition = MainCamera.transform.localPosition;
			cameraPosition.z = hit.distance - 0.2f;
			MainCamera.transform.localPosition = cameraPosition;
		}
		else {
			var cameraPosition = MainCamera.transform.localPosition;
			cameraPosition.z = 5;
			MainCamera.transform.localPosition = cameraPosition;
		}

		if (Smart) {
			// The counter reaches 1 on every second call, so TargetBuff1 is resampled every other
			// step. TargetVelocity is then the distance moved over one or two steps plus 0.1,
			// which keeps it above zero for the division below.
			TargetVelocityCalculator += 0.5f;
			TargetBuff2 = Target.transform.position;
			TargetVelocity = Vector3.Distance(TargetBuff1, TargetBuff2) + 0.1f;
			
			if(TargetVelocityCalculator >= 1f) {
				TargetBuff1 = Target.transform.position;
				TargetVelocityCalculator = 0;
			}
		}

		if (DoSyncPosition) {
			// Smoothing time is 5/Speed/TargetVelocity, so a faster target is followed more
			// tightly. If Smart is off, TargetVelocity stays at its stored value, 1 unless set.
			// Speed must be nonzero.
			transform.position = Vector3.SmoothDamp(transform.position, Target.position, ref velocity, 5f / Speed / TargetVelocity);
		}

		if (DoSyncRotation) {
			// Slerp clamps its factor to 1, so Speed 0.2 or less snaps to the target's rotation;
			// Speed 1 closes a fifth of the remaining angle each step.
			transform.rotation = Quaternion.Slerp(transform.rotation, Target.rotation, 0.2f / Speed);
		}
	}
}
