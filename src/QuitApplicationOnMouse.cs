/*
 * Quits the application when this object's collider is clicked.
 */
using UnityEngine;

[System.Serializable]
public class QuitApplicationOnMouse : MonoBehaviour 
{
	public void OnMouseDown()
	{
		Application.Quit();
	}
}
