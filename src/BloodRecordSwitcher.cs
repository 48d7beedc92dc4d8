/*
 * Holds the Play flag that BloodRecorder reads. A click toggles it, and with Timed set it is
 * forced on once TimeOut counts down to zero.
 */
using UnityEngine;

	[System.Serializable]
	public class BloodRecordSwitcher : MonoBehaviour {

		public bool Play;
		public bool Timed;
		public float TimeOut;

		public void OnMouseDown() {
			Play = !Play;
		}

		public void FixedUpdate() {
			if(Timed) {
				TimeOut -= Time.fixedDeltaTime;
				
				if(TimeOut <= 0) {
					Play = true;
				}
			}
		}

		public void Main() {

		}
	}
