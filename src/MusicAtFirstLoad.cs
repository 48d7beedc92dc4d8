/*
 * Keeps only the first started copy alive across scene loads, using a PlayerPrefs counter that
 * OnApplicationQuit sets back to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicAtFirstLoad : MonoBehaviour
{
	private bool Normalized;
	public void Start()
	{
		if(PlayerPrefs.GetInt("MenuTempLoadCount", 0) < 1)
		{
			DontDestroyOnLoad(gameObject);
			PlayerPrefs.SetInt("MenuTempLoadCount", PlayerPrefs.GetInt("MenuTempLoadCount", 0) + 1);
		}
	}
	
	public void FixedUpdate()
	{
		if(Normalized == false)
		{
			Normalized = true;
		}
		
		else
		{
		}
	}
	
	public void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("MenuTempLoadCount", 0);
	}
}
