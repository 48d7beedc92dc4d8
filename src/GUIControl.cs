/*
 * Makes an object act as a touch button for Controls. Each OnTouchStay tints it PushCol and calls
 * Forwards, Backwards or PrimaryAction, chosen by IsForward and IsAttack. FixedUpdate restores the
 * starting color every step, so the tint shows only while touch messages keep arriving. The color
 * comes from a GUITexture or a renderer material, depending on ButtonType. Everything except
 * OnTouchUp is skipped while Control is disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIControl : MonoBehaviour
{
    public bool Press;

    public bool IsAttack;

    public bool IsForward;

    public Controls Control;

    public ButtonTypeEnum ButtonType;

    public Color PushCol = Color.blue;

    private Color StartingCol;

    public void Start()
    {
        if (this.Control.enabled)
        {
            if (this.ButtonType == ButtonTypeEnum.OuterGuiButton)
            {
                this.StartingCol = base.GetComponent<GUITexture>().color;
            }
            if (this.ButtonType == ButtonTypeEnum.InGameButton)
            {
                this.StartingCol = base.GetComponent<Renderer>().material.color;
            }
        }
    }

    public void OnTouchStay()
    {
        if (this.Control.enabled)
        {
            if (this.ButtonType == ButtonTypeEnum.OuterGuiButton)
            {
                base.GetComponent<GUITexture>().color = this.PushCol;
            }
            if (this.ButtonType == ButtonTypeEnum.InGameButton)
            {
                base.GetComponent<Renderer>().material.color = this.PushCol;
            }
            // IsAttack takes precedence; when it is set, IsForward is ignored.
            if (!this.IsAttack)
            {
                if (this.IsForward)
                {
                    this.Control.Forwards();
                    return;
                }
                this.Control.Backwards();
                return;
            }
            else
            {
                this.Control.PrimaryAction();
            }
        }
    }

    public void OnTouchUp()
    {
        // Zeroes the controller's limiter on release, and does so even when Control is disabled.
        this.Control.ActionLimiter = 0f;
    }

    public void OnTouchDown()
    {
    }

    public void FixedUpdate()
    {
        if (this.Control.enabled)
        {
            if (this.ButtonType == ButtonTypeEnum.OuterGuiButton)
            {
                base.GetComponent<GUITexture>().color = this.StartingCol;
            }
            if (this.ButtonType == ButtonTypeEnum.InGameButton)
            {
                base.GetComponent<Renderer>().material.color = this.StartingCol;
            }
        }
    }
}
