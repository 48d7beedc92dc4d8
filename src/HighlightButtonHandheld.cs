/*
 * Touch version of HighlightButton with no hover state: OnTouchDown tints the GUITexture or
 * material with PushCol, and OnTouchUp restores the starting color.
 */
using UnityEngine;

public class HighlightButtonHandheld : MonoBehaviour
{
	public AudioClip PushSound;
	public ButtonTypeEnum ButtonType;
	private Color StartingCol;
	public Color PushCol;
	
	public HighlightButtonHandheld()
	{
		PushCol = Color.blue;
	}
	
	public void Start()
	{
		// With no hover to capture from, the resting color is read once at Start and reused for
		// every release.
		if(ButtonType == ButtonTypeEnum.GUIButton)
		{
			StartingCol = GetComponent<GUITexture>().color;
		}
		
		if(ButtonType == ButtonTypeEnum.InGameButton)
		{
			StartingCol = GetComponent<Renderer>().material.color;
		}
	}
	
	public void OnTouchDown()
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
	
	public void OnTouchUp()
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
