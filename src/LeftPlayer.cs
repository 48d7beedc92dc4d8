/*
 * Drives shoulder and hand hinge motors for a sit-and-jump motion. Sit turns both backward and
 * Jump turns both forward, the hand at force and the shoulder at half.
 */
using UnityEngine;

public class LeftPlayer : MonoBehaviour {

	public bool Press;
	[SerializeField]
	private HingeJoint shoulderHJ, handHJ;
	/// <summary>
	/// Only targetVelocity is set on these copies, and each method assigns them back to the joints
	/// because JointMotor is a struct.
	/// </summary>
	private JointMotor shoulderJM, handJM;
	[SerializeField]
	private float force;
	private bool canJump = false;
	public bool punch = false;
	public bool leave = false;
	private SoftJointLimit sl = new SoftJointLimit();
	private float limitLeg = 80;
	private float limitFoot = 30;
	private float timeCheck;
	private bool isWaiting = false;
	private bool isShifted = false;
	private bool isSitting = false;

	void Start () {
	
	}

	void FixedUpdate () {
	
	}

	void Sit () {
		if(!isSitting)
			isSitting = true;
		// With force 100, Sit sets −50 on the shoulder and −100 on the hand.
		shoulderJM.targetVelocity = -force / 2;
		handJM.targetVelocity = -force;
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}

	void Jump () {
		if(isSitting)
			isSitting = false;
		shoulderJM.targetVelocity = force / 2;
		handJM.targetVelocity = force;
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}
}
