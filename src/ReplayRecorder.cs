/*
 * Each physics step reads the mode from the switcher and either samples this object's position and
 * rotation into two parallel lists, or replays them by easing toward each stored sample, looping
 * back to the start.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ReplayRecorder : MonoBehaviour 
{
	public List<Vector3> RecordedPositions = new List<Vector3>();
	public List<Quaternion> RecordedRotations= new List<Quaternion>();
	public RecordEnum  Act;
	
	public bool PlayPosition = true;
	public bool PlayRotation = true;
	public bool KinemateRigidbody;
	
	public float RecordCounter;
	public float ArrayCounter;
	
	public ReplaySwitcher Switcher;
	
	Vector3 velocity = Vector3.zero;
	
	public  void FixedUpdate()
	{
		// Play's hash code is 1 for true and 0 for false, and that number is cast to RecordEnum.
		Act = (RecordEnum)Switcher.Play.GetHashCode();
		// Дедовский метод записи
		
		if(Act == RecordEnum.Record)
		{
			// Если кнопкой ничего не делать, то просто записывать
			
			RecordCounter += 0.5f;
			// The counter goes 0.5, 1.0, 1.5, so a sample is stored on every third fixed step.
			if(RecordCounter > 1f)
			{
				RecordedPositions.Add(transform.position);
				RecordedRotations.Add(transform.rotation);
				RecordCounter =0;
				if(KinemateRigidbody)
					GetComponent<Rigidbody>().isKinematic = false;
			}
			
		}
		
		
		
		if(Act == RecordEnum.Play)
		{
			// Если воспроизводить, то воспроизводить
			if(ArrayCounter + 1 < RecordedPositions.Count)
			{
				// Half steps make each stored sample the target for two physics steps, since the
				// cast truncates, and the bound check keeps the index below Count.
				ArrayCounter += 0.5f;
				if(PlayPosition)
					transform.position = Vector3.Lerp(transform.position,RecordedPositions[(int)ArrayCounter],0.2f);
				if(PlayRotation)
					transform.rotation = Quaternion.Lerp(transform.rotation,RecordedRotations[(int)ArrayCounter],0.2f);
				if(KinemateRigidbody)
					GetComponent<Rigidbody>().isKinematic = true;
			}
			else ArrayCounter =0;
		}
		
	}
}
