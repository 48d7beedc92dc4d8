/*
 * Watches for this object's HingeJoint to disappear. The first FixedUpdate without one makes Legs
 * stop holding, and Damaged makes this happen only once.
 */
using System;
using UnityEngine;

[Serializable]
public class CriticalDamage : MonoBehaviour
{
    public Balance Legs;

    public GameObject Message;

    public GameObject WinMessage;

    public bool Damaged;

    public void FixedUpdate()
    {
        if (!this.Damaged && !base.GetComponent<HingeJoint>())
        {
            Debug.Log("Critical Damage Occured");
            this.Legs.IsHolding = false;
            this.Damaged = true;
        }
    }
}
