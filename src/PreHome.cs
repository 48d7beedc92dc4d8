/*
 * Waits two seconds after starting, then loads the Home scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreHome : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("load", 2f);
	}

	void load(){
		SceneManager.LoadSceneAsync ("Home");
	}
}
