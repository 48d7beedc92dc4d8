/*
 * Rotates this object's local rotation from pointer drags. On handheld devices the input is the
 * movement of one chosen touch; elsewhere it is the mouse movement since the previous frame, and
 * only while Key is held. Update applies yaw and then pitch, optionally scaled by the camera's
 * current field of view relative to DefaultFOV. LateUpdate stores the mouse position that the next
 * Update subtracts, so each desktop delta covers one frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraLook : MonoBehaviour
{
    /// <summary>
    /// Mouse position stored in LateUpdate and read by the next Update. It starts at zero, so the
    /// first desktop delta equals the whole mouse position.
    /// </summary>
    private Vector2 MousePositionBuffer;

    public Vector2 DeltaMousePosition;

    public bool IsHandheld;

    /// <summary>
    /// When true, Start overwrites IsHandheld from the device type, so an Inspector value for
    /// IsHandheld only holds when this is false.
    /// </summary>
    public bool AutoCheck = true;

    /// <summary>
    /// When true, rotation is multiplied by fov / DefaultFOV. For example, fov 30 with DefaultFOV
    /// 60 halves the turn, so a zoomed view turns more slowly.
    /// </summary>
    public bool FOVDepends;

    public float DefaultFOV = 60f;

    public float FOVDiff;

    public float DesktopSensitivity = 1f;

    public float HandheldSensitivity = 1f;

    /// <summary>
    /// Exact number of touches that must be down for handheld rotation. The touch read is index
    /// TouchCount - 1, the last of them, so with 2 a single finger does nothing.
    /// </summary>
    public int TouchCount = 1;

    public KeyCode Key;

    public void Start()
    {
        if (this.AutoCheck)
        {
            this.IsHandheld = (SystemInfo.deviceType == DeviceType.Handheld);
        }
    }

    public void Update()
    {
        if (this.IsHandheld)
        {
            if (Input.touchCount == this.TouchCount)
            {
                if (this.FOVDepends)
                {
                    // Yaw and pitch are two separate read-modify-write steps on localRotation, and
                    // pitch reads the rotation after the yaw has been stored.
                    Quaternion scaledYaw = base.transform.localRotation;
                    Vector3 scaledYawAngles = scaledYaw.eulerAngles;
                    scaledYawAngles.y += Input.GetTouch(this.TouchCount - 1).deltaPosition.x * this.HandheldSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    scaledYaw.eulerAngles = scaledYawAngles;
                    base.transform.localRotation = scaledYaw;
                    Quaternion scaledPitch = base.transform.localRotation;
                    Vector3 scaledPitchAngles = scaledPitch.eulerAngles;
                    // Subtracting the vertical delta means an upward drag lowers the X angle,
                    // which tilts the view up.
                    scaledPitchAngles.x -= Input.GetTouch(this.TouchCount - 1).deltaPosition.y * this.HandheldSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    scaledPitch.eulerAngles = scaledPitchAngles;
                    base.transform.localRotation = scaledPitch;
                    return;
                }
                Quaternion yaw = base.transform.localRotation;
                Vector3 yawAngles = yaw.eulerAngles;
                yawAngles.y += Input.GetTouch(this.TouchCount - 1).deltaPosition.x * this.HandheldSensitivity;
                yaw.eulerAngles = yawAngles;
                base.transform.localRotation = yaw;
                Quaternion pitch = base.transform.localRotation;
                Vector3 pitchAngles = pitch.eulerAngles;
                pitchAngles.x -= Input.GetTouch(this.TouchCount - 1).deltaPosition.y * this.HandheldSensitivity;
                pitch.eulerAngles = pitchAngles;
                base.transform.localRotation = pitch;
                return;
            }
        }
        else
        {
            // Computed every desktop frame whether or not Key is held. Because LateUpdate
            // refreshes the buffer each frame, pressing the key never picks up movement from
            // earlier frames.
            this.DeltaMousePosition = Input.mousePosition - (Vector3)this.MousePositionBuffer;
            if (Input.GetKey(this.Key))
            {
                if (this.FOVDepends)
                {
                    Quaternion scaledYaw = base.transform.localRotation;
                    Vector3 scaledYawAngles = scaledYaw.eulerAngles;
                    // Example: a 10 pixel horizontal move with sensitivity 1 and fov 90 against
                    // DefaultFOV 60 adds 15 degrees of yaw.
                    scaledYawAngles.y += this.DeltaMousePosition.x * this.DesktopSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    scaledYaw.eulerAngles = scaledYawAngles;
                    base.transform.localRotation = scaledYaw;
                    Quaternion scaledPitch = base.transform.localRotation;
                    Vector3 scaledPitchAngles = scaledPitch.eulerAngles;
                    scaledPitchAngles.x -= this.DeltaMousePosition.y * this.DesktopSensitivity * (base.GetComponent<Camera>().fov / this.DefaultFOV);
                    scaledPitch.eulerAngles = scaledPitchAngles;
                    base.transform.localRotation = scaledPitch;
                    return;
                }
                Quaternion yaw = base.transform.localRotation;
                Vector3 yawAngles = yaw.eulerAngles;
                yawAngles.y += this.DeltaMousePosition.x * this.DesktopSensitivity;
                yaw.eulerAngles = yawAngles;
                base.transform.localRotation = yaw;
                Quaternion pitch = base.transform.localRotation;
                Vector3 pitchAngles = pitch.eulerAngles;
                pitchAngles.x -= this.DeltaMousePosition.y * this.DesktopSensitivity;
                pitch.eulerAngles = pitchAngles;
                base.transform.localRotation = pitch;
            }
        }
    }

    /// <summary>
    /// Runs after all Update calls, so the stored position is where this frame's delta ended. It is
    /// skipped on handheld, where touches carry their own delta.
    /// </summary>
    public void LateUpdate()
    {
        if (!this.IsHandheld)
        {
            this.MousePositionBuffer = Input.mousePosition;
        }
    }
}
