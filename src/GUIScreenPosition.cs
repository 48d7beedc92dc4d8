/*
 * Places and sizes a GUITexture in screen fractions. Awake converts screenPos and screenSize into
 * a pixel inset for the current resolution, and FixedUpdate repeats this when Dynamic is set, so
 * the texture follows resolution changes.
 */
using System;
using UnityEngine;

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
        Rect pixelInset = base.GetComponent<GUITexture>().pixelInset;
        // Example: a screenPosX of 0.25 on a screen 1920 pixels wide puts the inset at x 480.
        pixelInset.x = this.screenPosX * Screen.width;
        pixelInset.y = this.screenPosY * Screen.height;
        pixelInset.width = Screen.width * this.screenSizeX;
        pixelInset.height = Screen.height * this.screenSizeY;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;
    }

    public void FixedUpdate()
    {
        if (this.Dynamic)
        {
            Rect pixelInset = base.GetComponent<GUITexture>().pixelInset;
            pixelInset.x = this.screenPosX * Screen.width;
            pixelInset.y = this.screenPosY * Screen.height;
            pixelInset.width = Screen.width * this.screenSizeX;
            pixelInset.height = Screen.height * this.screenSizeY;
            base.GetComponent<GUITexture>().pixelInset = pixelInset;
        }
    }
}
