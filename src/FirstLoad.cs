/*
 * Chooses between two sets of components by launch count. Start reads the count saved under the
 * Load key, optionally increments and saves it, and then looks up LoadNow in TargetLoads. Once the
 * count passes the end of the array, the last entry is used. Switch walks both arrays together:
 * when LoadNow is true the LoadComponents stay on and the RegularComponents are removed, and when
 * it is false the reverse happens. Transform entries toggle their GameObject's active state
 * instead.
 */
using System;
using UnityEngine;

[Serializable]
public class FirstLoad : MonoBehaviour
{
    public Component[] LoadComponents;

    public Component[] RegularComponents;

    /// <summary>
    /// Switch value for each launch count. It must have at least one entry, because Start indexes
    /// the last element when Load is past the end.
    /// </summary>
    public bool[] TargetLoads;

    public int Load;

    public bool LoadNow;

    public bool AddLoad;

    /// <summary>
    /// Positions in the two arrays during Switch; they are reset to zero at the end so Switch can
    /// run again.
    /// </summary>
    private int LoadArrayCounter;

    private int RegularArrayCounter;

    /// <summary>
    /// Editor context-menu entry that sets the saved launch count back to zero.
    /// </summary>
    [ContextMenu("ResetLoads")]
    public void ResetLoads()
    {
        PlayerPrefs.SetInt("Load", 0);
    }

    public void Start()
    {
        this.Load = PlayerPrefs.GetInt("Load", 0);
        if (this.AddLoad)
        {
            this.Load++;
            PlayerPrefs.SetInt("Load", this.Load);
        }
        // Example: with TargetLoads of length 3 and Load 5, the else branch uses TargetLoads[2].
        if (this.Load < this.TargetLoads.Length)
        {
            this.LoadNow = this.TargetLoads[this.Load];
        }
        else
        {
            this.LoadNow = this.TargetLoads[this.TargetLoads.Length - 1];
        }
        this.Switch();
    }

    public void Switch()
    {
        // Runs until both arrays are exhausted. The shorter array stops advancing while the longer
        // one continues.
        while (this.LoadArrayCounter < this.LoadComponents.Length || this.RegularArrayCounter < this.RegularComponents.Length)
        {
            if (this.LoadArrayCounter < this.LoadComponents.Length)
            {
                // A Transform entry stands for its GameObject, which is activated or deactivated.
                // Any other entry is treated as a MonoBehaviour.
                if (!this.LoadComponents[this.LoadArrayCounter].GetType().Equals(typeof(Transform)))
                {
                    if (!this.LoadNow)
                    {
                        // Components of the unused set are destroyed rather than disabled, so they
                        // cannot be turned back on later in the scene.
                        UnityEngine.Object.Destroy(this.LoadComponents[this.LoadArrayCounter] as MonoBehaviour);
                    }
                    else
                    {
                        (this.LoadComponents[this.LoadArrayCounter] as MonoBehaviour).enabled = this.LoadNow;
                    }
                }
                else
                {
                    this.LoadComponents[this.LoadArrayCounter].gameObject.SetActive(this.LoadNow);
                }
                this.LoadArrayCounter++;
            }
            if (this.RegularArrayCounter < this.RegularComponents.Length)
            {
                if (!this.RegularComponents[this.RegularArrayCounter].GetType().Equals(typeof(Transform)))
                {
                    if (this.LoadNow)
                    {
                        UnityEngine.Object.Destroy(this.RegularComponents[this.RegularArrayCounter] as MonoBehaviour);
                    }
                    else
                    {
                        (this.RegularComponents[this.RegularArrayCounter] as MonoBehaviour).enabled = !this.LoadNow;
                    }
                }
                else
                {
                    this.RegularComponents[this.RegularArrayCounter].gameObject.SetActive(!this.LoadNow);
                }
                this.RegularArrayCounter++;
            }
        }
        if (this.LoadArrayCounter == this.LoadComponents.Length || this.RegularArrayCounter == this.RegularComponents.Length)
        {
            if (this.LoadArrayCounter == this.LoadComponents.Length)
            {
                this.LoadArrayCounter = 0;
            }
            if (this.RegularArrayCounter == this.RegularComponents.Length)
            {
                this.RegularArrayCounter = 0;
            }
            return;
        }
    }
}
