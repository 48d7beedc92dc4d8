/*
 * Moves this object smoothly toward a blended middle of its Targets, half a unit higher.
 */
using System;
using UnityEngine;

[Serializable]
public class MiddlePosition : MonoBehaviour
{
	public Transform[] Targets;
	
	private int Counter;
	
	public Vector3 Position;
	
	private Vector3 Velocity = Vector3.zero;
	
	public float SmoothTime;
	
	public void FixedUpdate()
	{
		while(Counter < Targets.Length)
		{
			Position += Targets[Counter].position;
			++Counter;
		}
		
		if(Counter == Targets.Length)
		{
			// Position is never cleared, so the previous result counts as one more sample: targets
			// at x 0 and 3 after a previous x of 0 give (0 + 0 + 3) / 3 = 1.
			Position /= (Targets.Length + 1f);
			
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(Position.x, Position.y + .5f, Position.z), ref Velocity,
				SmoothTime);
			
			Counter = 0;
		}
	}
}
