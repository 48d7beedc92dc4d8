/*
 * Holds an object at the local position it started at, re-applying it after each frame's updates,
 * optionally scaled by the parent's scale.
 */
using System;
using UnityEngine;

[Serializable]
public class KeepLocalPos : MonoBehaviour
{
	public Transform Parent;
	
	public Vector3 StartingPos;
	
	public bool DependOnScale = true;
	
	public void Start()
	{
		StartingPos = transform.localPosition;
		
		if(Parent == null)
		{
			Parent = transform.parent;
		}
	}
	
	public void LateUpdate()
	{
		if(DependOnScale == true)
		{
			// Example: a start of (1, 2, 0) under a parent scaled (2, 2, 2) is placed at (2, 4,
			// 0).
			transform.localPosition = new Vector3(StartingPos.x * Parent.localScale.x, StartingPos.y * Parent.localScale.y, StartingPos.z *
				Parent.localScale.z);
		}
		
		else
		{
			transform.localPosition = StartingPos;
		}
	}
}
