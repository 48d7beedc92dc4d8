/*
 * Shows the frame rate on a UI Text, averaging per-frame rates over each updateInterval seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    public float accum;

    public int frames;

    public float timeleft;

    public void Start()
    {
        // Disables itself when there is no Text component, so Update never runs without one.
        if (!base.GetComponent<Text>())
        {
            MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            base.enabled = false;
            return;
        }
        this.timeleft = this.updateInterval;
    }

    public void Update()
    {
        this.timeleft -= Time.deltaTime;
        // Per-frame rate scaled by timeScale. For example, 0.02 seconds per frame at scale 1 adds
        // 50, and the mean over the interval is written when the interval ends.
        this.accum += Time.timeScale / Time.deltaTime;
        this.frames++;
        if (this.timeleft <= 0f)
        {
            base.GetComponent<Text>().text = (this.accum / this.frames).ToString("000 FPS");
            this.timeleft = this.updateInterval;
            this.accum = 0f;
            this.frames = 0;
        }
    }
}
