/*
 * Orbits this object around the scene object named CenterObject at speed degrees per second once
 * the menu camera has arrived, always facing it.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    private Transform center;
    public float speed;


	void Start () {
        // Getting target
        center = GameObject.Find("CenterObject").transform;

    }

    void Update() {
        if (MenuSmoothCamera.current.Is_Camera_reached==true) {
            transform.RotateAround(center.position, Vector3.up, speed * Time.deltaTime);
        }

        transform.LookAt(center.position);
    }
}
