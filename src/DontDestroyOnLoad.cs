/*
 * Keeps the whole GameObject alive across scene loads, starting when Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class DontDestroyOnLoad : MonoBehaviour
{
    public void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }
}
