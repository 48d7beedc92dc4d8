/*
 * On click, re-reads and flips the saved language flag, saves it as 1 or 0, and refreshes every
 * StaticTextLanguage found.
 */
using System;
using UnityEngine;

[Serializable]
public class StaticLanguageSwitch : MonoBehaviour 
{
	public bool Language;
	
	public void Start()
	{
		Language = (PlayerPrefs.GetInt("Language",0) == 1);
	}
	
	public void OnMouseDown()
	{
		Language = (PlayerPrefs.GetInt("Language",0) == 1);
		
		Language = !Language;
		PlayerPrefs.SetInt("Language",Language.GetHashCode());
		
		StaticTextLanguage[] texts = (StaticTextLanguage[])FindObjectsOfType(typeof(StaticTextLanguage));
		
		for(int i = 0; i< texts.Length; i++)
		{
			texts[i].UpdateLanguage();
		}
	}
	
	public void Main()
	{
	
	}
}
