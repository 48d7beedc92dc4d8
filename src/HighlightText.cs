using System;
using UnityEngine;

[Serializable]
public class HighlightText : MonoBehaviour
{
	public AudioClip PushSound;
	public TextTypeEnum TextType;
	private Color StartingCol;
	public Color HighlightCol = Color.yellow;
	public Color PushCol = Color.blue;
	
	public void OnMouseEnter()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			// GUIText colour lives on its material, so it is saved and restored through the
			// material.
			StartingCol = GetComponent<GUIText>().material.color;
			GetComponent<GUIText>().material.color = (Color)HighlightCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			StartingCol = GetComponent<Renderer>().material.color;
			GetComponent<Renderer>().material.color = (Color)HighlightCol;
		}
	}
	
	public void OnMouseExit()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = (Color)StartingCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = (Color)StartingCol;
		}
	}
	
	public void OnMouseDown()
	{
		if(PushSound != null)
		{
		}
		
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = (Color)PushCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = (Color)PushCol;
		}
	}
	
	public void OnMouseUp()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = (Color)StartingCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = (Color)StartingCol;
		}
	}
}
