/*
 * A click starts a transition. Each physics step it disables the menu camera script, eases the
 * main camera's field of view toward 20 and its pose toward CamTransform, and within 0.1 units
 * shows the loading text and loads SceneName.
 */
using System;
using UnityEngine;

[Serializable]
public class TransferToGame : MonoBehaviour 
{
	public Camera MainCamera;
	public Transform CamTransform;
	public GameObject LoadingText;
	public float SmoothTime;
	public string SceneName;
	float fovVelocity ;
	Vector3 positionVelocity = Vector3.zero;
	bool Transfer;

	public void FixedUpdate()
	{
		if(Transfer)
		{
			MainCamera.GetComponent<MenuSmoothCamera>().enabled=false;
			MainCamera.fieldOfView = Mathf.SmoothDamp(MainCamera.fieldOfView, 20 ,ref fovVelocity, SmoothTime);
			MainCamera.transform.position =Vector3.SmoothDamp(MainCamera.transform.position,CamTransform.position, ref positionVelocity,SmoothTime);
			// The factor is SmoothTime/100, so SmoothTime 1 turns 1% of the remaining angle per
			// step.
			MainCamera.transform.rotation = Quaternion.Slerp(MainCamera.transform.rotation, CamTransform.rotation,SmoothTime/100);
			
			if(Vector3.Distance(MainCamera.transform.position,CamTransform.position) <0.1f)
			{
				LoadingText.SetActive(true);
				Application.LoadLevel(SceneName);
			}
			
		}
	}
	
	public void OnMouseUp()
	{
		Transfer = true;
	}
	
	public void Main()
	{

	}
}
