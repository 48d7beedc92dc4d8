/*
 * Points a MenuSmoothCamera at Target with the given Speed, either when this object is clicked or
 * once after the Timed countdown runs out in FixedUpdate. A click also sets the main camera's near
 * clip plane to 0.02 when ExtraNear is set, and to 0.3 otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraTargetSet : MonoBehaviour
{
    public MenuSmoothCamera MainCamera;

    public Transform Target;

    public float Speed;

    public bool ExtraNear;

    public float Timed;

    public bool TimedSet;

    public void FixedUpdate()
    {
        Debug.LogWarning(base.gameObject.name);
        // The countdown only runs while Timed is positive. The target is set once Timed drops
        // below zero, and TimedSet blocks repeats; a Timed of exactly zero never fires.
        if (this.Timed > 0f)
        {
            this.Timed -= Time.fixedDeltaTime;
        }
        if (this.Timed < 0f && !this.TimedSet)
        {
            this.MainCamera.Target = this.Target;
            this.MainCamera.Speed = this.Speed;
            this.TimedSet = true;
        }
    }

    public void OnMouseUp()
    {
        this.MainCamera.Target = this.Target;
        this.MainCamera.Speed = this.Speed;
        if (this.ExtraNear)
        {
            Camera.main.nearClipPlane = 0.02f;
            return;
        }
        Camera.main.nearClipPlane = 0.3f;
    }
}
