/*
 * Flashes the material toward red on hard hits and then fades it back. FixedUpdate shifts the
 * channels back at 2 per second while red stays above the value recorded in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageVisualisation : MonoBehaviour
{
    public float StartingRedAmount;

    public void Start()
    {
        this.StartingRedAmount = base.GetComponent<Renderer>().material.color.r;
    }

    public void OnCollisionEnter(Collision other)
    {
        if (other.impactForceSum.magnitude > 5f)
        {
            Color color = base.GetComponent<Renderer>().material.color;
            // Only impacts whose summed force is above 5 reach here. Example: a magnitude of 15
            // adds 0.5 to red and removes 0.5 from green and blue.
            color.r += other.impactForceSum.magnitude / 30f;
            color.g -= other.impactForceSum.magnitude / 30f;
            color.b -= other.impactForceSum.magnitude / 30f;
            base.GetComponent<Renderer>().material.color = color;
        }
    }

    public void FixedUpdate()
    {
        if (base.GetComponent<Renderer>().material.color.r > this.StartingRedAmount)
        {
            Color color = base.GetComponent<Renderer>().material.color;
            color.r -= Time.fixedDeltaTime * 2f;
            color.g += Time.fixedDeltaTime * 2f;
            color.b += Time.fixedDeltaTime * 2f;
            base.GetComponent<Renderer>().material.color = color;
        }
    }
}
