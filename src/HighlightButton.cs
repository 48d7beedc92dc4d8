/*
 * Tints a clickable object while the mouse hovers over or presses it. Depending on ButtonType, the
 * tint goes on a GUITexture or on the renderer's material, and the color that was showing when the
 * pointer entered is restored afterwards.
 */
using UnityEngine;

public class HighlightButton : MonoBehaviour
{
	public AudioClip PushSound;
	public ButtonTypeEnum ButtonType;
	private Color StartingCol;
	public Color HighlightCol;
	public Color PushCol;
	
	/// <summary>
	/// These are constructor defaults only; values saved in the inspector replace them when the
	/// component loads.
	/// </summary>
	public HighlightButton()
	{
		HighlightCol = Color.yellow;
		PushCol = Color.blue;
	}
	
	public void OnMouseEnter()
	{
		if(ButtonType == ButtonTypeEnum.GUIButton)
		{
			// The color is captured on each enter, so OnMouseExit and OnMouseUp restore whatever
			// was showing before the hover began.
			StartingCol = GetComponent<GUITexture>().color;
			GetComponent<GUITexture>().color = HighlightCol;
		}
		
		if(ButtonType == ButtonTypeEnum.InGameButton)
		{
			StartingCol = GetComponent<Renderer>().material.color;
			GetComponent<Renderer>().material.color = HighlightCol;
		}
	}
	
	public void OnMouseExit()
	{
		if(ButtonType == ButtonTypeEnum.GUIButton)
		{
			GetComponent<GUITexture>().color = StartingCol;
		}
		
		if(ButtonType == ButtonTypeEnum.InGameButton)
		{
			GetComponent<Renderer>().material.color = StartingCol;
		}
	}
	
	public void OnMouseDown()
	{
		if(PushSound != null)
		{
		}
		
		if(ButtonType == ButtonTypeEnum.GUIButton)
		{
			GetComponent<GUITexture>().color = PushCol;
		}
		
		if(ButtonType == ButtonTypeEnum.InGameButton)
		{
			GetComponent<Renderer>().material.color = PushCol;
		}
	}
	
	public void OnMouseUp()
	{
		if(ButtonType == ButtonTypeEnum.GUIButton)
		{
			GetComponent<GUITexture>().color = StartingCol;
		}
		
		if(ButtonType == ButtonTypeEnum.InGameButton)
		{
			GetComponent<Renderer>().material.color = StartingCol;
		}
	}
}
