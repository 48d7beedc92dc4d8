using System;
using UnityEngine;

/// <summary>
/// Rotates the camera from a one-finger drag on handhelds or a held-key mouse drag on desktop,
/// adding yaw and pitch onto the current local Euler angles each frame.
/// </summary>
[Serializable]
public class CameraLook : MonoBehaviour
{
    /// <summary>
    /// Last frame's mouse position, refreshed in LateUpdate so Update sees one frame's motion.
    /// </summary>
    private Vector2 MousePositionBuffer;

    public Vector2 DeltaMousePosition;

    public bool IsHandheld;

    public bool AutoCheck = true;

    public bool FOVDepends;

    public float DefaultFOV = 60f;

    public float FOVDiff;

    public float DesktopSensitivity = 1f;

    public float HandheldSensitivity = 1f;

    public int TouchCount = 1;

    public KeyCode Key;

    public void Start()
    {
        // With AutoCheck off, IsHandheld keeps its Inspector value, so touch input can be forced
        // on or off for testing.
        if (this.AutoCheck)
        {
            this.IsHandheld = (SystemInfo.deviceType == DeviceType.Handheld);
        }
    }

    public void Update()
    {
        if (this.IsHandheld)
        {
            // Turning only runs when exactly TouchCount fingers are down; with more or fewer the
            // camera stays still.
            if (Input.touchCount == this.TouchCount)
            {
                // Scaling by fov / DefaultFOV slows the turn when zoomed in: at fov 30 and
                // DefaultFOV 60 a drag turns half as far.
                if (this.FOVDepends)
                {
                    // Yaw comes from horizontal drag of the last counted finger, index TouchCount
                    // - 1.
                    float y = base.transform.localRotation.eulerAngles.y + Input.GetTouch(this.TouchCount - 1).deltaPosition.x * this.HandheldSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    Quaternion localRotation = base.transform.localRotation;
                    Vector3 eulerAngles = localRotation.eulerAngles;
                    eulerAngles.y = y;
                    localRotation.eulerAngles = eulerAngles;
                    base.transform.localRotation = localRotation;
                    // Vertical drag is negated so dragging up tilts the view up; pitch is not
                    // clamped and can pass over the top.
                    float x = base.transform.localRotation.eulerAngles.x + -Input.GetTouch(this.TouchCount - 1).deltaPosition.y * this.HandheldSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    Quaternion localRotation2 = base.transform.localRotation;
                    Vector3 eulerAngles2 = localRotation2.eulerAngles;
                    eulerAngles2.x = x;
                    localRotation2.eulerAngles = eulerAngles2;
                    base.transform.localRotation = localRotation2;
                    return;
                }
                float y3 = base.transform.localRotation.eulerAngles.y + Input.GetTouch(this.TouchCount - 1).deltaPosition.x * this.HandheldSensitivity;
                Quaternion localRotation3 = base.transform.localRotation;
                Vector3 eulerAngles3 = localRotation3.eulerAngles;
                eulerAngles3.y = y3;
                localRotation3.eulerAngles = eulerAngles3;
                base.transform.localRotation = localRotation3;
                float x3 = base.transform.localRotation.eulerAngles.x + -Input.GetTouch(this.TouchCount - 1).deltaPosition.y * this.HandheldSensitivity;
                Quaternion localRotation4 = base.transform.localRotation;
                Vector3 eulerAngles4 = localRotation4.eulerAngles;
                eulerAngles4.x = x3;
                localRotation4.eulerAngles = eulerAngles4;
                base.transform.localRotation = localRotation4;
                return;
            }
        }
        else
        {
            // Delta is measured every frame even without the key, so pressing the key does not
            // cause a jump from stale motion.
            this.DeltaMousePosition = Input.mousePosition - (Vector3)this.MousePositionBuffer;
            if (Input.GetKey(this.Key))
            {
                if (this.FOVDepends)
                {
                    float y5 = base.transform.localRotation.eulerAngles.y + this.DeltaMousePosition.x * this.DesktopSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    Quaternion localRotation5 = base.transform.localRotation;
                    Vector3 eulerAngles5 = localRotation5.eulerAngles;
                    eulerAngles5.y = y5;
                    localRotation5.eulerAngles = eulerAngles5;
                    base.transform.localRotation = localRotation5;
                    float x5 = base.transform.localRotation.eulerAngles.x + -this.DeltaMousePosition.y * this.DesktopSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    Quaternion localRotation6 = base.transform.localRotation;
                    Vector3 eulerAngles6 = localRotation6.eulerAngles;
                    eulerAngles6.x = x5;
                    localRotation6.eulerAngles = eulerAngles6;
                    base.transform.localRotation = localRotation6;
                    return;
                }
                float y7 = base.transform.localRotation.eulerAngles.y + this.DeltaMousePosition.x * this.DesktopSensitivity;
                Quaternion localRotation7 = base.transform.localRotation;
                Vector3 eulerAngles7 = localRotation7.eulerAngles;
                eulerAngles7.y = y7;
                localRotation7.eulerAngles = eulerAngles7;
                base.transform.localRotation = localRotation7;
                float x7 = base.transform.localRotation.eulerAngles.x + -this.DeltaMousePosition.y * this.DesktopSensitivity;
                Quaternion localRotation8 = base.transform.localRotation;
                Vector3 eulerAngles8 = localRotation8.eulerAngles;
                eulerAngles8.x = x7;
                localRotation8.eulerAngles = eulerAngles8;
                base.transform.localRotation = localRotation8;
            }
        }
    }

    public void LateUpdate()
    {
        // Skipped on handhelds, where touch deltas come from the touch itself.
        if (!this.IsHandheld)
        {
            this.MousePositionBuffer = Input.mousePosition;
        }
    }
}
