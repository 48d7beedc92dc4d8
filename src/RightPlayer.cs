/*
 * Drives shoulder and hand hinge joints through motors: Sit turns the shoulder negative at half
 * force and the hand positive at full force, and Jump reverses both. Each zeroes the shoulder
 * speed once it is past its limit.
 */
using UnityEngine;
public class RightPlayer : MonoBehaviour {

	public bool Press;
	[SerializeField]
	private HingeJoint shoulderHJ;
	[SerializeField]
	private HingeJoint handHJ;
	
	private JointMotor shoulderJM;
	private JointMotor handJM;
	
	[SerializeField]
	private float force;

	private bool canJump;
	
	
	private SoftJointLimit sl = new SoftJointLimit();
	
	private float limitLeg = 80;
	private float limitFoot = 30;
	
	
	public bool isPlayer1 ;
	
	public bool punch;
	public bool leave;
	
	private float timeCheck;
	private bool isWaiting;
	private bool isSitting;
	
	void Start () {
	}
	
	void FixedUpdate () {
		
	}
	
	
	
	private void Sit()
	{
		if(!isSitting)
		{
			isSitting = true;
		}
		
		shoulderJM.targetVelocity = -force/2;
        handJM.targetVelocity = force;

		
		// With limitLeg 80, the shoulder stops once its angle is below -80 degrees.
		if(shoulderHJ.angle < -limitLeg)
		{
			shoulderJM.targetVelocity = 0;
		}
		
		// JointMotor is a struct copy, so it must be assigned back for the joint to use it.
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
		
	}
	
	private void Jump()
	{
		if(isSitting)
		{
			isSitting = false;
		}
		
		shoulderJM.targetVelocity = force/2;
        handJM.targetVelocity = -force;
		
		if(shoulderHJ.angle > 0)
		{
			shoulderJM.targetVelocity = 0;
		}
		

		
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}
}
