/*
 * Component with an empty FixedUpdate; it holds no state and has no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class DismembermentTreshold : MonoBehaviour
{
    public void FixedUpdate()
    {
    }
}
