/*
 * Steps the legs with forces on two leg rigidbodies; leftShift picks the leg. While the stepping
 * transform has moved less than distanceToStop in local z from stepStartPos, one leg gets lift and
 * force along direction and the other a half-speed push the opposite way. No force is applied
 * while the body is flying, and past the distance both move flags clear. PunchedBackWard flips the
 * leg and records its start position.
 */
using UnityEngine;

public class moveTowards : MonoBehaviour {
	
	public GameObject sphere;
	public static float maxVal = 0;
	public float angle;
	public Rigidbody rbLeft;
	public Rigidbody rbRight;
	
	public float value;
	
	private bool stepStarted;
	private bool moveForward;
	private bool moveBackward;

	public Balance BodyBalance;

	private bool leftShift = true;
	private Vector3 stepStartPos = Vector3.zero;
	
	public void PunchedBackWard()
	{
		leftShift = !leftShift;
		
		if(leftShift)
		{
			// The start position is local, matching the local z compared in
			// FollowTargetWithRotation.
			stepStartPos = rbLeft.transform.localPosition;
		}
		else
		{
			stepStartPos = rbRight.transform.localPosition;
		}
		moveBackward =true;
	}
	
	public void PunchedForward()
	{
		stepStarted = true;
	}

	void FixedUpdate()
	{
	}

	
	private void FollowTargetWithRotation (Transform subject, Transform target, Vector3 direction, float distanceToStop, float speed) 
	{
		// Forward steps stop after 0.5 units; backward steps allow 2 units at 1.5 times the value.
		if(Mathf.Abs(subject.transform.localPosition.z - stepStartPos.z) < distanceToStop){
			if(leftShift)
			{
				if(!BodyBalance.IsFlying)
				{
					// With speed 100, the right leg gets 500 up and 100 along direction, and the
					// left leg gets 50 against it.
					rbRight.AddRelativeForce(Vector3.up*(speed*2 +300), ForceMode.Force);
					rbLeft.AddRelativeForce(-direction *speed*0.5f, ForceMode.Force);
					rbRight.AddRelativeForce(direction *speed*1, ForceMode.Force);
				}
				
			}
				else
			{
				if(!BodyBalance.IsFlying)
				{
					rbLeft.AddRelativeForce(Vector3.up*(speed*2 +300), ForceMode.Force);
					rbRight.AddRelativeForce(-direction *speed*0.5f, ForceMode.Force);
					rbLeft.AddRelativeForce(direction *speed*1, ForceMode.Force);
				}
			}
		}else{
			moveForward= false;
			moveBackward = false;
		}
	}
	
	private void TakeStepForward()
	{
		if(leftShift)
		{
			FollowTargetWithRotation(rbLeft.transform, sphere.transform, Vector3.forward, 0.5f,value);
		}
		else
		{
			FollowTargetWithRotation(rbRight.transform, sphere.transform, Vector3.forward, 0.5f,value);
		}
		
	}
	
	private void TakeStepBackward()
	{
		if(leftShift)
		{
			FollowTargetWithRotation(rbLeft.transform, sphere.transform, Vector3.forward*-1,2,value * 1.5f );
		}
		else
		{
			FollowTargetWithRotation(rbRight.transform, sphere.transform, Vector3.forward*-1,2,value* 1.5f);
		}	
	}
}
