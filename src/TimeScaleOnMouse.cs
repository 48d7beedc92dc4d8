/*
 * Sets the global Time.timeScale to TimeScale on mouse release over this object.
 */
using UnityEngine;
[System.Serializable]
public class TimeScaleOnMouse : MonoBehaviour 
{
	public float TimeScale = 1f;
	public void OnMouseUp()
	{
		Time.timeScale = TimeScale;
	}
}
