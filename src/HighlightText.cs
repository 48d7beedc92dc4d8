/*
 * Highlights a text object on hover and press by tinting the material of a GUIText or, for
 * Text_Mesh, the renderer. The color captured when the mouse entered is restored on exit and
 * release.
 */
using System;
using UnityEngine;

[Serializable]
public class HighlightText : MonoBehaviour
{
	public AudioClip PushSound;
	public TextTypeEnum TextType;
	private Color StartingCol;
	/// <summary>
	/// Field initializers give the defaults, and values set in the inspector override them.
	/// </summary>
	public Color HighlightCol = Color.yellow;
	public Color PushCol = Color.blue;
	
	public void OnMouseEnter()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			// Captured on every enter, so a release while still hovering returns to the pre-hover
			// color rather than to HighlightCol.
			StartingCol = GetComponent<GUIText>().material.color;
			GetComponent<GUIText>().material.color = HighlightCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			StartingCol = GetComponent<Renderer>().material.color;
			GetComponent<Renderer>().material.color = HighlightCol;
		}
	}
	
	public void OnMouseExit()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = StartingCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = StartingCol;
		}
	}
	
	public void OnMouseDown()
	{
		if(PushSound != null)
		{
		}
		
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = PushCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = PushCol;
		}
	}
	
	public void OnMouseUp()
	{
		if(TextType == TextTypeEnum.GUIText)
		{
			GetComponent<GUIText>().material.color = StartingCol;
		}
		
		if(TextType == TextTypeEnum.Text_Mesh)
		{
			GetComponent<Renderer>().material.color = StartingCol;
		}
	}
}
