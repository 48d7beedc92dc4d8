/*
 * An object named Left or Right stores the entering collider's name, read as an integer, as that
 * side's character number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectPlayerNum : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D c2d){
		if (this.name == "Left") {
			GlobalValues.LeftPlayer = int.Parse (c2d.name);
		} else if (this.name == "Right") {
			GlobalValues.RightPlayer = int.Parse (c2d.name);
		}
	}

}
