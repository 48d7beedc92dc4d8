/*
 * Lets a second collider start and stop dragging the linked BarMove.
 */
using UnityEngine;

[System.Serializable]
public class BarMoveExternal : MonoBehaviour {

	public BarMove Bar;

	public void OnMouseDown() {
		Bar.Move = true;
	}
	
	public void OnMouseUp() {
		Bar.Move = false;
	}

	public void Main() {

	}
}
