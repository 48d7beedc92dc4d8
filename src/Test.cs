/*
 * Holds two inspector fields, and its Start and Update do nothing.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
	public bool time_changer;
	public float time;
	
	void Start () 
	{
	
	}
	
	
	void Update () 
	{
	
	}
}
