/*
 * Tracks whether this body touches an object tagged groundTag. Gaining contact locks mySpring at 0
 * and clears isFlying, and losing it sets the spring to 4 and isFlying. Both changes raise
 * groundEvent for subscribers.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour {

	public delegate void GroundChanged();
	public event GroundChanged groundEvent;

	public bool isFlying = false;
	public SpringJoint mySpring;
	public string groundTag;

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag.Equals(groundTag)) {
			isFlying = false;
			mySpring.minDistance = 0;
			mySpring.maxDistance = 0;
			if(groundEvent != null)
				groundEvent();
		}
	}

	void OnCollisionExit(Collision col) {
		if(col.gameObject.tag.Equals(groundTag)) {
			isFlying = true;
			mySpring.minDistance = 4;
			mySpring.maxDistance = 4;
			if(groundEvent != null)
				groundEvent();
		}
	}
}
