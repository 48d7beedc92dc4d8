/*
 * Flips Play on each click and, if Timed, counts TimeOut down each physics step, setting Play at
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class ReplaySwitcher : MonoBehaviour 
{
	public bool Play;
	public bool Timed;
	public float TimeOut;
	
	public void OnMouseDown()
	{
		//Switcher
		Play = !Play;
	}
	public void FixedUpdate()
	{
		//Play caller
		if(Timed)
		{
			TimeOut -= Time.fixedDeltaTime;
			
			if(TimeOut <= 0)
			{
				Play = true;
			}
		}
	}
	
	public void Main()
	{
		
	}
	
}
