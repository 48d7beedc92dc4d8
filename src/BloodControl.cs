/*
 * Once every 50 physics steps, turns the blood emitter on at BloodEmission if the joint has been
 * destroyed, or off while it remains.
 */
using UnityEngine;

[System.Serializable]
public class BloodControl : MonoBehaviour {
	
	public ParticleEmitter BloodSource;
	public float PeriodCounter;
	public float BloodEmission = 50;
	public HingeJoint joint;

	public void FixedUpdate() {
		BloodSource.GetComponent<ParticleAnimator>().force = Physics.gravity;

		// Counts calls in steps of 0.02, so 50 calls make one period.
		PeriodCounter += 0.02f;
	
		BloodEmission = 400;

		if(PeriodCounter >= 1f) {
			PeriodCounter = 0;
			if(joint == null) {
				BloodSource.maxEmission = BloodEmission;
			}
			else {
				BloodSource.maxEmission = 0;
			}
		}
	}
}
