/*
 * On click, finds every PlayerHealth in the scene and calls ClearDeathsCount on each one, stepping
 * through the array with the public Counter field.
 */
using System;
using UnityEngine;

[Serializable]
public class ClearDeaths : MonoBehaviour
{
    public int Counter;

    public PlayerHealth[] Objects;

    public void OnMouseDown()
    {
        this.Objects = (PlayerHealth[])UnityEngine.Object.FindObjectsOfType(typeof(PlayerHealth));
        this.Counter = 0;
        while (this.Counter < this.Objects.Length)
        {
            this.Objects[this.Counter].ClearDeathsCount();
            this.Counter++;
        }
    }
}
