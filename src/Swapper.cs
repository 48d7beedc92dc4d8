/*
 * On mouse down, or on mouse up when OnUp is set, walks both object arrays in step. Reusable
 * toggles each object's active state; otherwise all of First is hidden and all of Second is shown.
 * The counters then return to zero so the next click repeats the action. With HighlightIfGUI, the
 * GUITexture takes HighlightColor on press and its starting color on release.
 */
using System;
using UnityEngine;

[Serializable]
public class Swapper : MonoBehaviour 
{
	public GameObject[] First;
	public GameObject[] Second;
	public bool OnUp;
	public bool Reusable;
	public bool HighlightIfGUI;
	public Color HighlightColor;
	Color StartingColor;
	
	public int FirstArrayCounter;
	public int SecondArrayCounter;
	
	public void Start()
	{
		// The starting color is only captured when a GUITexture is present.
		if(GetComponent<GUITexture>())
			StartingColor = GetComponent<GUITexture>().color;
	}
	
	public void OnMouseDown () 
	{
		if(!OnUp)
		{
			// The loop runs until both counters reach their lengths, so for lengths 3 and 1 it
			// makes three passes and touches Second only on the first pass.
			while(FirstArrayCounter < First.Length || SecondArrayCounter < Second.Length)
			{
				if(Reusable)
				{
					if(FirstArrayCounter < First.Length)
					{
						// The toggle reads activeInHierarchy, so an object that is active but has
						// an inactive parent reads false and is set active.
						First[FirstArrayCounter].SetActive(!First[FirstArrayCounter].activeInHierarchy);
						FirstArrayCounter++;
					}
					if(SecondArrayCounter < Second.Length)
					{
						Second[SecondArrayCounter].SetActive(!Second[SecondArrayCounter].activeInHierarchy);
						SecondArrayCounter++;
					}
				}
				else
				{
					if(FirstArrayCounter < First.Length)
					{
						First[FirstArrayCounter].SetActive(false);
						FirstArrayCounter++;
					}
					if(SecondArrayCounter < Second.Length)
					{
						Second[SecondArrayCounter].SetActive(true);
						SecondArrayCounter++;
					}
				}	
			}
			// After the loop both counters equal their lengths, so both are reset here.
			if(FirstArrayCounter == First.Length || SecondArrayCounter == Second.Length)
			{
				if(FirstArrayCounter == First.Length)
					FirstArrayCounter = 0;
				if(SecondArrayCounter == Second.Length)
					SecondArrayCounter = 0;
			}
		}
		
		if(HighlightIfGUI)
			GetComponent<GUITexture>().color = HighlightColor;
		
		
	}
	
	public void OnMouseUp () 
	{
		if(OnUp)
		{
			// Same walk as on mouse down, used when OnUp is set.
			while(FirstArrayCounter < First.Length || SecondArrayCounter < Second.Length)
			{
				if(Reusable)
				{
					if(FirstArrayCounter < First.Length)
					{
						First[FirstArrayCounter].SetActive(!First[FirstArrayCounter].activeInHierarchy);
						FirstArrayCounter++;
					}
					if(SecondArrayCounter < Second.Length)
					{
						Second[SecondArrayCounter].SetActive(!Second[SecondArrayCounter].activeInHierarchy);
						SecondArrayCounter++;
					}
				}
				else
				{
					if(FirstArrayCounter < First.Length)
					{
						First[FirstArrayCounter].SetActive(false);
						FirstArrayCounter++;
					}
					if(SecondArrayCounter < Second.Length)
					{
						Second[SecondArrayCounter].SetActive(true);
						SecondArrayCounter++;
					}
				}	
			}
			if(FirstArrayCounter == First.Length || SecondArrayCounter == Second.Length)
			{
				if(FirstArrayCounter == First.Length)
					FirstArrayCounter = 0;
				if(SecondArrayCounter == Second.Length)
					SecondArrayCounter = 0;
			}
		}
		
		if(HighlightIfGUI)
			GetComponent<GUITexture>().color = StartingColor;
	}
}
