/*
 * Shows on this object's GUIText the level time times twenty while recording, or the playback
 * counter.
 */
using UnityEngine;

public class ReplayTimeReader : MonoBehaviour
{
	
	public ReplayRecorder Target;
	
	public void FixedUpdate () 
	{
		if(Target.Act == RecordEnum.Record)
		{
			GetComponent<GUIText>().text = (Time.timeSinceLevelLoad*20).ToString("0");
		}
		if(Target.Act == RecordEnum.Play)
		{
			GetComponent<GUIText>().text = Target.ArrayCounter.ToString("0");
		}
	}
}
