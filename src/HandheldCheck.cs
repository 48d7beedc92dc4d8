/*
 * Adapts a scene to handheld or desktop by going through two inspector lists of components. A
 * component listed for the other platform is destroyed, and one listed for the current platform is
 * enabled. A Transform entry instead activates or deactivates its whole GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class HandheldCheck : MonoBehaviour
{
	public Component[] HandheldComponents;
	
	public Component[] DesktopComponents;
	
	public bool AutoCheck = true;
	
	public bool IsHandheld;
	
	private int HandheldArrayCounter;
	
	private int DesktopArrayCounter;
	
	public void Start()
	{
		if(AutoCheck == true)
		{
			IsHandheld = SystemInfo.deviceType == DeviceType.Handheld;
		}
		
		Switch();
	}
	
	public void Switch()
	{
		// Both lists are walked in one loop, taking one entry from each per pass, until the longer
		// list is done.
		while(HandheldArrayCounter < HandheldComponents.Length || DesktopArrayCounter < DesktopComponents.Length)
		{
			if(HandheldArrayCounter < HandheldComponents.Length)
			{
				if(HandheldComponents[HandheldArrayCounter].GetType().Equals(typeof(Transform)) == false)
				{
					if(IsHandheld == false)
					{
						Destroy(HandheldComponents[HandheldArrayCounter]);
					}
					
					else
					{
						(HandheldComponents[HandheldArrayCounter] as MonoBehaviour).enabled = IsHandheld;
					}
				}
				
				else
				{
					HandheldComponents[HandheldArrayCounter].gameObject.SetActive(IsHandheld);
				}
				
				++HandheldArrayCounter;
			}
			
			if(DesktopArrayCounter < DesktopComponents.Length)
			{
				if(DesktopComponents[DesktopArrayCounter].GetType().Equals(typeof(Transform)) == false)
				{
					if(IsHandheld == true)
					{
						Destroy(DesktopComponents[DesktopArrayCounter]);
					}
					
					else
					{
						(DesktopComponents[DesktopArrayCounter] as MonoBehaviour).enabled = !IsHandheld;
					}
				}
				
				else
				{
					DesktopComponents[DesktopArrayCounter].gameObject.SetActive(!IsHandheld);
				}
				
				++DesktopArrayCounter;
			}
		}
		
		// The counters are fields, so they are set back to 0 here to let a later call to Switch
		// walk the lists from the start again.
		if(HandheldArrayCounter == HandheldComponents.Length || DesktopArrayCounter == DesktopComponents.Length)
		{
			if(HandheldArrayCounter == HandheldComponents.Length)
			{
				HandheldArrayCounter = 0;
			}
			
			if(DesktopArrayCounter == DesktopComponents.Length)
			{
				DesktopArrayCounter = 0;
			}
		}
	}
}
