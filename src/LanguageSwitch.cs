/*
 * Keeps the "Language" preference in step with a click-toggled flag: the flag starts true when the
 * stored value is "Russian", and every fixed step writes "Russian" or "English" back.
 */
using System;
using UnityEngine;

[Serializable]
public class LanguageSwitch : MonoBehaviour
{
	public bool Russian;
	
	public void Start()
	{
		if(PlayerPrefs.GetString("Language") == "Russian")
		{
			Russian = true;
		}
	}
	
	public void OnMouseDown()
	{
		Russian = !Russian;
	}
	
	public void FixedUpdate()
	{
		if(Russian == true)
		{
			PlayerPrefs.SetString("Language", "Russian");
		}
		
		else
		{
			PlayerPrefs.SetString("Language", "English");
		}
	}
}
