/*
 * Turns this object to face the sphere's transform on each physics step.
 */
using UnityEngine;

public class Lookat : MonoBehaviour {

	public GameObject sphere;
	public float angle;
	public Rigidbody rb;

	void FixedUpdate () {
		FollowTargetWithRotation(sphere.transform, 1, 1);
	}

	void FollowTargetWithRotation (Transform target, float distanceToStop, float speed)
	{
		transform.LookAt(target);

	}
}
