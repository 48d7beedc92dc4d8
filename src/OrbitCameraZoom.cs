/*
 * Sets an orbit camera's distance from this pivot from Zoom, or its field of view when FOVZoom is
 * on. The scroll wheel or a two-finger pinch changes Zoom, and a raycast shortens the result when
 * geometry sits between the pivot and the camera.
 */
using System;
using UnityEngine;

[Serializable]
public class OrbitCameraZoom : MonoBehaviour
{
	public LayerMask RayMask;
	public float Zoom = 5f, MaxZoom = 250f, MinZoom = 2.5f;
	public Transform CameraTransform;
	public bool FOVZoom, IsHandheld, AutoCheck = true;
	
	float CurrentZoom, DeltaDistance, DistanceBuffer;
	
	public void Start()
	{
		if(AutoCheck == true)
		{
			IsHandheld = SystemInfo.deviceType == DeviceType.Handheld;
		}
	}
	
	public void Update()
	{
		RaycastHit Hit = new RaycastHit();
		
		// The ray origin reduces to this pivot's position; a hit within 2 × Zoom toward the camera
		// places it 0.3 in front: Zoom 5 with a hit at 3 gives 2.7.
		if(Physics.Raycast(CameraTransform.position + (-(CameraTransform.position - transform.position)), (CameraTransform.position - transform.position), out Hit,
			Zoom * 2f, RayMask))
		{
			CurrentZoom = Mathf.Min(Hit.distance - .3f, Zoom);
			Debug.DrawLine(transform.position, Hit.point);
		}
		
		else
		{
			CurrentZoom = Zoom;
		}
		
		if(IsHandheld == true)
		{
			if(Input.touchCount == 2)
			{
				// DistanceBuffer is last frame's finger gap, stored by LateUpdate; spreading the
				// fingers by 40 pixels at Zoom 10 gives -40 × 0.025 = -1, so Zoom becomes 9.
				DeltaDistance = DistanceBuffer - Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				
				if(Input.GetTouch(1).phase == TouchPhase.Moved && Zoom + DeltaDistance * (.0025f * Zoom) > MinZoom && Zoom + DeltaDistance * (.0025f * Zoom) < MaxZoom)
				{
					// The step scales with Zoom, so zooming feels the same near and far.
					Zoom += (DeltaDistance) * (.0025f * Zoom);
				}
			}
			
			else
			{
				DeltaDistance = 0;
			}
		}
		
		else if(Zoom - Input.GetAxis("ScrollWheel") * (.01f * Zoom) > MinZoom && Zoom - Input.GetAxis("ScrollWheel") * (.01f * Zoom) < MaxZoom)
		{
			 Zoom -= Input.GetAxis("ScrollWheel") * (.01f * Zoom);
		}
		
		if(FOVZoom == true)
		{
			CameraTransform.GetComponent<Camera>().fov = CurrentZoom;
		}
		
		else
		{
			CameraTransform.localPosition = new Vector3(CameraTransform.localPosition.x, CameraTransform.localPosition.y, -CurrentZoom);
		}
	}
	
	public void LateUpdate()
	{
		if(IsHandheld == true)
		{
			if(Input.touchCount == 2)
			{
				DistanceBuffer = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}
			
			else
			{
				DistanceBuffer = 0;
			}
		}
	}
}
