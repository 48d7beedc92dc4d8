/*
 * Opens the URL set in the inspector when a mouse click on this object is released.
 */
using System;
using UnityEngine;

[Serializable]
public class OpenURLOnClick : MonoBehaviour
{
	public string URL;
	
	public OpenURLOnClick()
	{
		URL = "";
	}
	
	public void OnMouseUp()
	{
		Application.OpenURL(URL);
	}
}
