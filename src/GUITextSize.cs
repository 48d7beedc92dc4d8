/*
 * Sets the GUIText font size from Size and the screen height, once in Start and every frame when
 * Dynamic is set.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextSize : MonoBehaviour
{
    public float Size;

    public bool Dynamic;

    public void Start()
    {
        // The formula reduces to Size² × height / 10000. Example: Size 20 on a screen 1080 pixels
        // high gives 43.2, which is truncated to 43.
        base.GetComponent<GUIText>().fontSize = (int)(this.Size * (Screen.height / (10000f / this.Size)));
    }

    public void Update()
    {
        if (this.Dynamic)
        {
            base.GetComponent<GUIText>().fontSize = (int)(this.Size * (Screen.height / (10000f / this.Size)));
        }
    }
}
