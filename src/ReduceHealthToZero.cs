/*
 * Kills whichever player first touches this object. It fetches the health component once from each
 * player's fifth child, and a collision with a body tagged Player1 or Player2 sets that player's
 * health to zero.
 */
using UnityEngine;

public class ReduceHealthToZero : MonoBehaviour {
	PlayerHealth player1Health;
	PlayerHealth player2Health;
	// Use this for initialization
	void Start () {
		player1Health = GameObject.Find("LeftPlayer").transform.GetChild(4).GetComponent<PlayerHealth>();
		player2Health = GameObject.Find("RightPlayer").transform.GetChild(4).GetComponent<PlayerHealth>();
	}

	void OnCollisionEnter (Collision col){
		if (col.gameObject.tag.Equals ("Player1")) {
			if (player1Health != null) {
				player1Health.Health = 0f;
			}
			// Disabling the box collider stops any later contact from counting.
			GetComponent<BoxCollider> ().enabled = false;
		} else if (col.gameObject.tag.Equals ("Player2")) {
			if (player2Health != null) {
				player2Health.Health = 0f;
			}
			GetComponent<BoxCollider> ().enabled = false;
		}
	}
}
