/*
 * Drags this object with the mouse in screen fractions. OnMouseDown stores the offset between the
 * object and the pointer. While Drag and TempDrag both hold, FixedUpdate sets X and/or Y, per
 * SyncX and SyncY, to the pointer position plus that offset. TempDrag is cleared whenever the
 * pointer leaves the Min/Max box and set again when it returns, which pauses the drag outside the
 * box. OnMouseUp ends the drag.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITExtureDrag : MonoBehaviour
{
    public bool Drag;

    public bool SyncX;

    public bool SyncY;

    public bool TempDrag;

    public Vector3 Difference;

    public float MinX;

    public float MinY;

    public float MaxX;

    public float MaxY;

    public void OnMouseDown()
    {
        this.Drag = true;
        this.TempDrag = true;
        // Example: with the object at x 0.5 and the pointer at 0.4 of the screen width, the offset
        // is 0.1, so the grab point stays under the pointer.
        this.Difference.x = base.GetComponent<GUITexture>().transform.position.x - Input.mousePosition.x / Screen.width;
        this.Difference.y = base.GetComponent<GUITexture>().transform.position.y - Input.mousePosition.y / Screen.height;
    }

    public void OnMouseUp()
    {
        this.Drag = false;
        this.TempDrag = false;
    }

    public void FixedUpdate()
    {
        if (this.Drag && this.TempDrag)
        {
            if (this.SyncX)
            {
                Vector3 position = base.transform.position;
                position.x = Input.mousePosition.x / Screen.width + this.Difference.x;
                base.transform.position = position;
            }
            if (this.SyncY)
            {
                Vector3 position = base.transform.position;
                position.y = Input.mousePosition.y / Screen.height + this.Difference.y;
                base.transform.position = position;
            }
        }
        // Checked every step, even when not dragging. Outside the box, the move above is skipped
        // from the next step on.
        if (Input.mousePosition.x / Screen.width < this.MinX || Input.mousePosition.x / Screen.width > this.MaxX || Input.mousePosition.y / Screen.height < this.MinY || Input.mousePosition.y / Screen.height > this.MaxY)
        {
            this.TempDrag = false;
            return;
        }
        this.TempDrag = true;
    }
}
