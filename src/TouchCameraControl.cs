/*
 * Rig that follows Target under touch control. Two fingers rotate it by their average drag, one
 * touch picks a "Followable" object under the pointer as the target, and three touches return to
 * DefaultTarget. Each physics step it casts from the rig toward the camera to pull the camera in
 * front of obstacles. It then smooths the rig's position and rotation toward Target.
 */
using UnityEngine;
[System.Serializable]
public class TouchCameraControl : MonoBehaviour 
{
	
	public Transform Target;
	public Transform DefaultTarget;
	public Camera MainCamera;
	public float Speed;
	public bool DoSyncRotation;
	public bool DoSyncPosition;
	public Vector3 velocity = Vector3.zero;
	public bool Smart;
	public float TargetVelocity = 1;
	public float TargetVelocityCalculator;
	public Vector3 TargetBuff1;
	public Vector3 TargetBuff2;
	public LayerMask CameraDebugRaycastMask;
	
	public void Update()
	{
		
		//TouchInputHandle
		if(Input.touchCount == 2)
		{
			Vector3 angles = transform.rotation.eulerAngles;
			// Pitch comes from the average vertical drag and yaw from the average horizontal drag,
			// in pixels taken as degrees.
			angles.x += (Input.GetTouch(0).deltaPosition.y + Input.GetTouch(1).deltaPosition.y)/ 2;
			transform.rotation = Quaternion.Euler(angles);
			angles = transform.rotation.eulerAngles;
			angles.y += (Input.GetTouch(0).deltaPosition.x + Input.GetTouch(1).deltaPosition.x)/ 2;
			transform.rotation = Quaternion.Euler(angles);
		}
		if(Input.touchCount == 1)
		{
			RaycastHit hit;
			Ray ray = MainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				Debug.DrawLine(ray.origin,hit.point);
				if(hit.transform.tag == "Followable")
				{
					Target = hit.transform;
				}
			}
		}
		if(Input.touchCount == 3)
		{
			Target = DefaultTarget;
		}
	}
	
	public void FixedUpdate () 
	{

		
		RaycastHit hit;
		// The direction is divided by the distance to make it unit length, and the ray is limited
		// to 5 units on CameraDebugRaycastMask.
		if(Physics.Raycast(transform.position,(MainCamera.transform.position-transform.position)/ Vector3.Distance(MainCamera.transform.position,transform.position),out hit ,5,CameraDebugRaycastMask))
		{
			Vector3 cameraPosition = MainCamera.transform.localPosition;
			// For a hit at 3 units the camera's local z becomes 2.8; with no hit it is 5.
			cameraPosition.z = hit.distance - 0.2f;
			MainCamera.transform.localPosition = cameraPosition;
		}
		else
		{
			Vector3 cameraPosition = MainCamera.transform.localPosition;
			cameraPosition.z = 5;
			MainCamera.transform.localPosition = cameraPosition;
		}
		if(Smart)
		{
			// The snapshot refreshes every second step, so TargetVelocity is the distance moved
			// since then plus 0.1.
			TargetVelocityCalculator += 0.5f;
			TargetBuff2 = Target.transform.position;
			TargetVelocity = Vector3.Distance(TargetBuff1,TargetBuff2) + 0.1f;
			if(TargetVelocityCalculator >= 1f)
			{
				TargetBuff1 = Target.transform.position;			
				TargetVelocityCalculator = 0;
			}
		}
		if(DoSyncPosition)
		transform.position = Vector3.SmoothDamp(transform.position,Target.position,ref velocity, 5/Speed/TargetVelocity);
		
		if(DoSyncRotation)
		transform.rotation = Quaternion.Slerp(transform.rotation,Target.rotation, 0.2f/Speed);
	}
}
