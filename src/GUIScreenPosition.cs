using System;
using UnityEngine;

/// <summary>
/// Places and sizes a GUITexture as a fraction of the screen, so 0.5 puts it at half the width or
/// height.
/// </summary>
[Serializable]
public class GUIScreenPosition : MonoBehaviour
{
    public bool Dynamic;

    public float screenSizeX;

    public float screenSizeY;

    public float screenPosX;

    public float screenPosY;

    public void Awake()
    {
        // Example: screenPosX 0.25 on a 1920-pixel-wide screen gives an x of 480.
        float x = this.screenPosX * (float)Screen.width;
        Rect pixelInset = base.GetComponent<GUITexture>().pixelInset;
        pixelInset.x = x;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;
        float y = this.screenPosY * (float)Screen.height;
        Rect pixelInset3 = base.GetComponent<GUITexture>().pixelInset;
        pixelInset3.y = y;
        base.GetComponent<GUITexture>().pixelInset = pixelInset3;
        // Size scales with the screen too: screenSizeY 0.1 at a height of 1080 gives 108 pixels.
        float width = (float)Screen.width * this.screenSizeX;
        Rect pixelInset5 = base.GetComponent<GUITexture>().pixelInset;
        pixelInset5.width = width;
        base.GetComponent<GUITexture>().pixelInset = pixelInset5;
        float height = (float)Screen.height * this.screenSizeY;
        Rect pixelInset7 = base.GetComponent<GUITexture>().pixelInset;
        pixelInset7.height = height;
        base.GetComponent<GUITexture>().pixelInset = pixelInset7;
    }

    public void FixedUpdate()
    {
        // Dynamic re-applies the layout every physics step so it follows changes in screen size or
        // orientation.
        if (this.Dynamic)
        {
            float x = this.screenPosX * (float)Screen.width;
            Rect pixelInset = base.GetComponent<GUITexture>().pixelInset;
            pixelInset.x = x;
            base.GetComponent<GUITexture>().pixelInset = pixelInset;
            float y = this.screenPosY * (float)Screen.height;
            Rect pixelInset3 = base.GetComponent<GUITexture>().pixelInset;
            pixelInset3.y = y;
            base.GetComponent<GUITexture>().pixelInset = pixelInset3;
            float width = (float)Screen.width * this.screenSizeX;
            Rect pixelInset5 = base.GetComponent<GUITexture>().pixelInset;
            pixelInset5.width = width;
            base.GetComponent<GUITexture>().pixelInset = pixelInset5;
            float height = (float)Screen.height * this.screenSizeY;
            Rect pixelInset7 = base.GetComponent<GUITexture>().pixelInset;
            pixelInset7.height = height;
            base.GetComponent<GUITexture>().pixelInset = pixelInset7;
        }
    }
}
