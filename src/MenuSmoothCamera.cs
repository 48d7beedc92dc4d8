/*
 * Glides the menu camera from the CamPos1 marker to CamPos2, optionally easing its field of view
 * toward FOV, and stops moving after four seconds.
 */
using UnityEngine;

public class MenuSmoothCamera : MonoBehaviour {

	public Transform Initital, Target;
	private bool Is_Camera_movement_start;
	public bool Is_Camera_reached;
	public float Speed;
	public float FOV;
	public float mvelocity;
	public static MenuSmoothCamera current;
	// Use this for initialization
	void Start () {
		Initital = GameObject.Find ("CamPos1").transform;
		Target = GameObject.Find ("CamPos2").transform;
		transform.position = Initital.position;
		current = this;
	}
	
	public Vector3 velocity = Vector3.zero;
	
	public void FixedUpdate()
	{
		if (!Is_Camera_reached) {
			// An Invoke is queued on every step until the first one fires after 4 s, and
			// camera_reached_acknowledgement then cancels the rest.
			Invoke ("camera_reached_acknowledgement", 4);
			// The smooth time is 5 / Speed seconds, so Speed 10 gives 0.5 s; an FOV of 0 skips the
			// field-of-view blend.
			transform.position = Vector3.SmoothDamp (transform.position, Target.position, ref velocity, 5f / Speed);
			if (GetComponent<Camera> () != null && FOV != 0) {
				GetComponent<Camera> ().fov = Mathf.SmoothDamp (GetComponent<Camera> ().fov, FOV, ref mvelocity, 5 / Speed);
			}
		}
	}

	void camera_reached_acknowledgement(){
		Is_Camera_movement_start = true;
		Is_Camera_reached = true;
		CancelInvoke ();
	}
}
