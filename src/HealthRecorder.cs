/*
 * Samples a PlayerHealth value into a list while the switcher's flag selects recording, and
 * replays the list onto the health bar's fill when it selects playback, looping back to the start.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class HealthRecorder : MonoBehaviour
{
	public RecordEnum Act;
	
	public List<float> RecordedHealth = new List<float>();
	
	public PlayerHealth Health;
	
	public float RecordCounter;
	
	public float ArrayCounter;
	
	public HealthRecordSwitcher Switcher;
	
	public void FixedUpdate()
	{
		// Boolean.GetHashCode is 1 for true and 0 for false, so Play picks the RecordEnum member
		// with value 1 or 0.
		Act = (RecordEnum)(Switcher.Play.GetHashCode());
		
		if(Act == RecordEnum.Record)
		{
			// Adding 0.5 per step and sampling once the counter passes 1 records on every third
			// fixed step (0.5, 1.0, 1.5).
			RecordCounter += 0.5f;
			
			if(RecordCounter > 1)
			{
				RecordedHealth.Add(Health.Health);
				RecordCounter = 0;
			}
		}
		
		if(Act == RecordEnum.Play)
		{
			if( ArrayCounter + 1 < RecordedHealth.Count)
			{
				// Half steps with an int cast show each sample for two fixed steps, and the bar
				// eases 20% of the way toward FillerStartingWidth × health / 100 on each step.
				ArrayCounter += 0.5f;
				
				if(RecordedHealth[(int)ArrayCounter] > 0)
				{
					Health.GuiFiller.fillAmount = Mathf.Lerp(Health.GuiFiller.fillAmount, Health.FillerStartingWidth * (RecordedHealth[(int)ArrayCounter] / 100f), 0.2f);
				}
				
				else
				{
					Health.GuiFiller.fillAmount = Mathf.Lerp(Health.GuiFiller.fillAmount, 0, 0.2f);
				}
			}
			
			else
			{
				ArrayCounter = 0;
			}
		}
	}
}
