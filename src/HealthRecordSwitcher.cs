/*
 * Holds a Play flag that a click toggles; when Timed, the flag is forced true on every fixed step
 * once TimeOut runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthRecordSwitcher : MonoBehaviour
{
	public bool Play;
	
	public bool Timed;
	
	public float TimeOut;
	
	public void OnMouseDown()
	{
		Play = !Play;
	}
	
	public void FixedUpdate()
	{
		if(Timed == true)
		{
			TimeOut -= Time.fixedDeltaTime;
			
			if(TimeOut <= 0)
			{
				Play = true;
			}
		}
	}
}
