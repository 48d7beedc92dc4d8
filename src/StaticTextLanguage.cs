/*
 * Sets this object's GUIText or TextMesh to Russian when the saved "Language" value is 1 and to
 * English otherwise. This happens at start, when the switch calls it, and every physics step if
 * UpdateInRuntime is set.
 */
using System;
using UnityEngine;

[Serializable]
public class StaticTextLanguage : MonoBehaviour
{
	public bool UpdateInRuntime;
	
	
	public string Russian;
	public string English;
	
	public TextTypeEnum Type;
	
	public void Start () 
	{
		UpdateLanguage();
	}
	
	public void FixedUpdate()
	{
		if(UpdateInRuntime)
			UpdateLanguage();
	}
	
	
	
		

	public void UpdateLanguage () 
	{
		if(PlayerPrefs.GetInt("Language",0) == 1)
		{
			if(Type == TextTypeEnum.GUIText)
			{
				GetComponent<GUIText>().text = Russian;
				
			}
			
			if(Type == TextTypeEnum.Text_Mesh)
			{
				GetComponent<TextMesh>().text = Russian;
				
			}
		}
		else
		{
			if(Type == TextTypeEnum.GUIText)
			{
				GetComponent<GUIText>().text = English;
				
			}
			
			if(Type == TextTypeEnum.Text_Mesh)
			{
				GetComponent<TextMesh>().text = English;
				
			}
		}
	}
	
	public void Main()
	{
	
	}
}
