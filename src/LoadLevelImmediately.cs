/*
 * Loads the scene named by Level as soon as this component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadLevelImmediately : MonoBehaviour
{
	public string Level;
	
	public LoadLevelImmediately()
	{
		Level = "";
	}
	
	public void Start()
	{
		Application.LoadLevel(Level);
	}
}
