/*
 * Turns touches into messages on scene objects. For each current touch it casts a ray from the
 * camera's position along that touch's screen ray, filtered by RaycastMask. The hit object
 * receives OnTouchStay, plus OnTouchDown when the touch began and OnTouchUp when it ended or was
 * canceled. Button scripts such as GUIControl implement these receivers.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraTouchConv : MonoBehaviour
{
    public LayerMask RaycastMask;

    /// <summary>
    /// Index of the touch being processed. The loop walks it up to the touch count, and it is reset
    /// to zero afterwards.
    /// </summary>
    private int TouchArray;

    public void Update()
    {
        if (Input.touchCount > 0)
        {
            while (this.TouchArray < Input.touches.Length)
            {
                RaycastHit raycastHit = default(RaycastHit);
                // Only the screen ray's direction is used; the origin is this transform's position
                // rather than the ray's own start point.
                if (Physics.Raycast(base.transform.position, base.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(this.TouchArray).position).direction, out raycastHit, float.PositiveInfinity, this.RaycastMask))
                {
                    raycastHit.transform.gameObject.SendMessage("OnTouchStay");
                    if (Input.GetTouch(this.TouchArray).phase == TouchPhase.Began)
                    {
                        raycastHit.transform.gameObject.SendMessage("OnTouchDown");
                    }
                    if (Input.GetTouch(this.TouchArray).phase == TouchPhase.Ended || Input.GetTouch(this.TouchArray).phase == TouchPhase.Canceled)
                    {
                        raycastHit.transform.gameObject.SendMessage("OnTouchUp");
                    }
                }
                this.TouchArray++;
            }
            if (this.TouchArray >= Input.touches.Length)
            {
                this.TouchArray = 0;
            }
        }
    }
}
