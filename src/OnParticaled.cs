/*
 * Logs objects hit by particles and plays a landing sound scaled by impact speed.
 */
using UnityEngine;

public class OnParticaled : MonoBehaviour {
	
	public void OnParticleCollision(GameObject other) {
        Debug.Log(other.gameObject.name);
	}
	public void OnCollisionEnter(Collision other){
		if (other.rigidbody != null) {
			if (other.rigidbody.velocity.y < 0) {
				// A relativeVelocity.y of -5 gives volume 1 and pitch 0.825.
				SoundManager.current.Play (1, -other.relativeVelocity.y / 5f, -other.relativeVelocity.y / 8f + 0.2f);
			}
		}
	}
}
