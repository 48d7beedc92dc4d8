/*
 * Maps this object's x position between Min and Max to a setting stored under the Prefs key. Awake
 * places the object from the saved value, and each physics step writes the value back.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingSliderValueSet : MonoBehaviour
{
	public float Min;
	public float Max;
	public float MaxValue = 1;
	
	public float Value;
	
	public GUIText Indicator;
	public string IndicatorSt;
	public float IndicatorBuff =1;
	
	public string Prefs;
	
	public void Awake ()
	{

		float x = Min + PlayerPrefs.GetFloat(Prefs,Value)/(Max/(Max-Min))/MaxValue;
		
		transform.position = new Vector3(x,transform.position.y,transform.position.z);
	}
	
	public void FixedUpdate ()
	{
		// With Min 1, Max 3 and MaxValue 1, x = 2 gives 1×1.5 = 1.5, and Awake maps 1.5 back to x
		// = 2.
		Value = (this.transform.position.x - Min)*(Max/(Max-Min))*MaxValue;
		PlayerPrefs.SetFloat(Prefs,Value);
		
		if(Indicator != null)
			Indicator.text = (Value*IndicatorBuff).ToString("0") +IndicatorSt;

		
	}
	
	
}
