/*
 * Records when this emitter's blood flow first starts and replays it. In Record mode it counts
 * ticks until maxEmission turns positive, then stores that tick and the flow rate. In Play mode a
 * faster counter loops up to the recorded length, with emission off before the stored tick and
 * back at the stored rate after it.
 */
using UnityEngine;

[System.Serializable]
public class BloodRecorder : MonoBehaviour {
	
	public RecordEnum Act;
	/// <summary>
	/// BreakTime starts very large, so a replay before any break keeps emission off.
	/// </summary>
	public float TimeCounter, BreakTime = 50000, ReplayTime, ReplayTimeCounter, FlowAmount;
	public bool Broked;
	public BloodRecordSwitcher ReplaySwitcher;
	
	public void FixedUpdate() {
		if(ReplaySwitcher != null) {
			if(ReplaySwitcher.Play) {
				Act = RecordEnum.Play;
			}
			else {
				Act = RecordEnum.Record;
			}
		}

		if(Act == RecordEnum.Record) {
			TimeCounter += 0.5f;
			if(GetComponent<ParticleAnimator>().GetComponent<ParticleEmitter>().maxEmission > 0 && Broked == false) {
				Broked = true;
				BreakTime = TimeCounter;
				FlowAmount = GetComponent<ParticleAnimator>().GetComponent<ParticleEmitter>().maxEmission;
			}
		}
		
		if(Act == RecordEnum.Play) {
			ReplayTime = TimeCounter;
			ReplayTimeCounter += 0.75f;
			
			// Replay counts 0.75 per step against 0.5 when recording, 1.5 times faster: a break
			// recorded at 30 is reached after 40 replay steps. At exactly BreakTime neither branch
			// runs.
			if (ReplayTimeCounter > BreakTime) {
				GetComponent<ParticleAnimator>().GetComponent<ParticleEmitter>().maxEmission = FlowAmount;
			}
			
			if(ReplayTimeCounter < BreakTime) {
				GetComponent<ParticleAnimator>().GetComponent<ParticleEmitter>().maxEmission = 0;
			}
			
			if (ReplayTimeCounter >= ReplayTime) {
				ReplayTimeCounter = 0;
			}
		}
	}
	
}
