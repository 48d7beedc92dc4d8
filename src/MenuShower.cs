/*
 * Escape toggles Show and copies it onto the Menu object's active state; the menu's own current
 * state is never read.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuShower : MonoBehaviour
{
	public GameObject Menu;
	
	public bool Show;
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Show = !Show;
			
			if(Show == true)
			{
				Menu.SetActive(true);
			}
			
			else
			{
				Menu.SetActive(false);
			}
		}
	}
}
