/*
 * Logs a message on each frame the Escape key is released.
 */
using UnityEngine;

[System.Serializable]
public class SwitchFullScreen : MonoBehaviour
{
	public void Update()
	{
		if(Input.GetKeyUp("escape"))
		{
			Debug.Log("called coroutine set full screen");
		}
	}
}
