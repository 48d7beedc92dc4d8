/*
 * Drags rigidbodies with the mouse or with touches. A press raycasts from the camera, and any body
 * hit is made non-kinematic. Each frame that body's velocity pulls it toward the point at the grab
 * distance along the current pointer ray. Desktop input holds one body in Current, while handheld
 * input keeps one body per touch index in Currents.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class MoveRigidbody : MonoBehaviour
{
	public LayerMask RaycastMask;
	
	public float Strength = 5f;
	
	private float Distance;
	
	/// <summary>
	/// A loop counter kept as a field; it is set back to 0 after each full pass over the touches.
	/// </summary>
	private int TouchArray;
	
	private GameObject Mover;
	
	private Rigidbody Current;
	
	private List<Rigidbody> Currents = new List<Rigidbody>();
	
	public bool IsHandheld;
	
	public bool AutoCheck = true;
	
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
		
		if(IsHandheld == true)
		{
			if(Input.touchCount > 0)
			{
				for(; TouchArray < Input.touches.Length; ++TouchArray)
				{
					if(Physics.Raycast(Camera.main.transform.position, Camera.main.ScreenPointToRay(Input.GetTouch(TouchArray).position).direction, out Hit,
						float.PositiveInfinity, RaycastMask))
					{
						if(Input.GetTouch(TouchArray).phase == TouchPhase.Began && Hit.rigidbody != null)
						{
							Hit.rigidbody.isKinematic = false;
							// Grabbed bodies are stored at their touch index, so dragging touch i
							// moves Currents[i]; earlier touches that grabbed nothing hold null.
							while(Currents.Count < TouchArray) Currents.Add(null);
							Currents.Insert(TouchArray, Hit.rigidbody);
							// Distance is one shared field, so the latest grab sets the depth used
							// for every held body.
							Distance = Vector3.Distance(transform.position, Hit.transform.position);
						}
					}
					
					if(Currents.Count > TouchArray && Currents[TouchArray] != null)
					{
						// The velocity is proportional to the remaining offset: a body 0.4 units
						// from its target point with Strength 5 moves at 2 units per second.
						Currents[TouchArray].velocity = (transform.position + Camera.main.ScreenPointToRay(Input.GetTouch(TouchArray).position).direction * Distance - Currents[TouchArray].transform.position) * Strength;
					}
					
					if(Input.GetTouch(TouchArray).phase == TouchPhase.Ended || Input.GetTouch(TouchArray).phase == TouchPhase.Canceled)
					{
						if(Currents.Count > TouchArray)
						{
							Currents.RemoveAt(TouchArray);
						}
					}
				}
				
				if(TouchArray >= Input.touches.Length)
				{
					TouchArray = 0;
				}
			}
		}
		
		else
		{
			if(Input.GetKey("mouse 0") == true)
			{
				if(Physics.Raycast(Camera.main.transform.position, Camera.main.ScreenPointToRay(Input.mousePosition).direction, out Hit, float.PositiveInfinity, RaycastMask) == true)
				{
					if(Input.GetKeyDown("mouse 0") == true)
					{
						if(Hit.rigidbody != null)
						{
							// The raycast runs on every held frame, but a body is grabbed only on
							// the frame the button goes down.
							Hit.rigidbody.isKinematic = false;
							Current = Hit.rigidbody;
							Distance = Vector3.Distance(transform.position, Hit.transform.position);
						}
					}
				}
			}
			
			if(Current != null)
			{
				if(Current.isKinematic != true)
				{
					Current.velocity = (transform.position + Camera.main.ScreenPointToRay(Input.mousePosition).direction * Distance - Current.transform.position) * Strength;
				}
			}
			
			if(Input.GetKeyUp("mouse 0") == true)
			{
				if(Current != null)
				{
					// Releasing only drops the reference; the body stays non-kinematic and keeps
					// its last velocity.
					Current = null;
				}
			}
		}
	}
}
