/*
 * Loads the scene named by Level when a mouse click on this object is released.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevel : MonoBehaviour
{
	public string Level;
	
	public LoadLevel()
	{
		Level = "";
	}
	
	public void OnMouseUp()
	{
		Application.LoadLevel(Level);
	}
}
