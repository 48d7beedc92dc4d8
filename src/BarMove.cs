/*
 * Resizes a bar by dragging the mouse sideways while Move is set. Update widens or narrows the
 * bar's local x scale by the pointer's x movement since the previous frame and then moves the bar
 * to match. LateUpdate records the pointer x after each frame's Update, so the next delta is
 * measured from it.
 */
using UnityEngine;

	[System.Serializable]
	public class BarMove : MonoBehaviour {

		private float MousePositionBuffer;
		public float DeltaMousePosition;
		public float Offset;
		public bool Move;

		public float MaxScale = 1f;
		public float Sensitivity = 1f;
		
		public void OnMouseDown() {
			Move = true;
		}
		
		public void OnMouseUp() {
			Move = false;
		}
		
		public void Update() {
			
			if (Move) {
				DeltaMousePosition = (Input.mousePosition.x - MousePositionBuffer);
				
				// The step is scaled by 450/Screen.width, and the bounds are checked with that step.
				float step = DeltaMousePosition * (Sensitivity * 450f / Screen.width);
				// A step that would take the scale to MaxScale or above, or to zero or below, is
				// dropped whole rather than clamped, so the bar stops short of its limits.
				if (transform.localScale.x + step < MaxScale) {
					if (transform.localScale.x + step > 0) {
						var scale = transform.localScale;
						scale.x += step;
						transform.localScale = scale;

						var position = transform.localPosition;
						// Places the centre at Offset plus five times the scale: scale 0.4 gives
						// Offset + 2.
						position.x = Offset + transform.localScale.x * 5;
						transform.localPosition = position;
					}
				}
			}
		}

		public void LateUpdate() {
			MousePositionBuffer = Input.mousePosition.x;
		}
	}
