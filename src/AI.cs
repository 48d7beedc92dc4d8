using UnityEngine;

public class AI : MonoBehaviour {
	//AI's
	public Controls Control;
	public Transform Hand;
	public Transform Hand2;
	public Transform Chest;
	public Transform OpponentChest;
	public float HoldingDistance;
	//Holding Distance or Distance before minimizing or stopping
	public float HitCycle;
	//Distance after changing hitting
	public bool isLeft;
	public PlayerHealth opponentHealth;
	// Use this for initialization
	public void Start () {
		// The opponent is always the left player. Its chest must be child 3 and its health child
		// 4.
		GameObject OpponentParent = GameObject.Find ("LeftPlayer");
		OpponentChest = OpponentParent.transform.GetChild (3).transform;
		opponentHealth = OpponentParent.transform.GetChild (4).GetComponent<PlayerHealth> ();
	}
	// Update is called once per frame
	public void FixedUpdate () {
		//if AI is Enabled
		if (Control.enabled && opponentHealth.Health>0) {
			//if distance between chest and opponent's chest is more than holding distance, then move
			if (Vector3.Distance (Chest.position, OpponentChest.position) >= HoldingDistance) {
				Control.Backwards ();
			}
			//else stop then attack every hitting cycle
			else {
				Control.Forwards ();
				// HitCycle grows by difficulty every physics step. The button is pressed once it
				// passes 1, and everything resets after 5. With difficulty 0.1, pressing starts
				// after about 10 steps and the reset comes after about 50.
				HitCycle+=GlobalValues.difficulty;
				if (Vector3.Distance (Hand.position, OpponentChest.position) > 0.5f || Vector3.Distance (Hand2.position, OpponentChest.position) > 0.5f) {
					if(Vector3.Distance (Hand.position, OpponentChest.position) < 1.5f || Vector3.Distance (Hand2.position, OpponentChest.position) < 1.5f){
						if (HitCycle > 1f) {
							Control.PrimaryActionButtonDown ();
						}else{
							Control.PrimaryActionButtonUp ();
						}
					}else{
						Control.PrimaryActionButtonUp ();
					}
				} else {
					Control.PrimaryActionButtonUp ();
				}
				if (HitCycle > 5f) {
					HitCycle = 0;
					// The reset clears Control's ActionLimiter and releases the primary action so
					// the next cycle starts clean.
					Control.ActionLimiter = 0;
					Control.PrimaryActionUp ();
				}
			}
		}
	}
}
