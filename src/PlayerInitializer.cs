/*
 * Builds the fight scene in Awake. It picks a random arena or random characters when asked, sets
 * the skybox, and spawns the arena and both player prefabs at the arena's spawn points. It then
 * marks every part of each player with that side's tag and layer. Other scripts find the players
 * by the names LeftPlayer and RightPlayer set here, and single-player mode hands the right player
 * to the AI.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInitializer : MonoBehaviour {

	public Transform Arena_position;
	private Transform leftplayerposition;
	private Transform rightplayerposition;

	public List<GameObject> playerprefabs;
	public List<GameObject> ArenaPrefabs;
	Transform[] leftplayerbodies;
	Transform[] rightplayerbodies;
	GameObject LeftPlayer;
	GameObject RightPlayer;
	GameObject Arena;

	public Material WhiteSkyBox;
	public Material BlackSkyBox;
	void Awake(){
		if (GlobalValues.Is_Arena_random){
			// With integers Random.Range excludes the upper bound, so any entry of the list can be
			// picked.
			GlobalValues.Arena_Num = GlobalValues.Random_Arena[Random.Range(0,GlobalValues.Random_Arena.Count)];
		}
		if (GlobalValues.Is_Player_random){
			GlobalValues.LeftPlayer = GlobalValues.Random_Characters[Random.Range(0,GlobalValues.Random_Characters.Count)];
			GlobalValues.RightPlayer = GlobalValues.Random_Characters[Random.Range(0,GlobalValues.Random_Characters.Count)];
		}
		// Arena numbers outside 1 to 5 keep the current skybox.
		if (GlobalValues.Arena_Num == 1) {
			RenderSettings.skybox = WhiteSkyBox;
		} else if (GlobalValues.Arena_Num == 2 || GlobalValues.Arena_Num == 3 || GlobalValues.Arena_Num == 4 || GlobalValues.Arena_Num == 5) {
			RenderSettings.skybox = BlackSkyBox;
		}
		//load arena
		Arena = Instantiate (ArenaPrefabs[GlobalValues.Arena_Num-1]);
		// Arena and player numbers start at 1, hence the minus one when indexing the prefab lists;
		// naming the copy after its prefab keeps the plain name.
		Arena.name = ArenaPrefabs [GlobalValues.Arena_Num-1].name;
		// The arena's last two children serve as spawn points: the second-to-last for the left
		// player and the last for the right.
		leftplayerposition = Arena.transform.GetChild (Arena.transform.childCount-2).transform;
		rightplayerposition = Arena.transform.GetChild (Arena.transform.childCount-1).transform;
		Arena.transform.position = Arena_position.position;
		//load players
		LeftPlayer = Instantiate(playerprefabs[GlobalValues.LeftPlayer-1]);
		RightPlayer = Instantiate(playerprefabs[GlobalValues.RightPlayer-1]);
		LeftPlayer.name = "LeftPlayer";
		RightPlayer.name = "RightPlayer";
		LeftPlayer.tag = "Player1";
		RightPlayer.tag = "Player2";
		LeftPlayer.layer = 8;
		RightPlayer.layer = 9;
		//move positions
		LeftPlayer.transform.position = leftplayerposition.position;
		RightPlayer.transform.position = rightplayerposition.position;
		LeftPlayer.transform.localEulerAngles = Vector3.zero;
		// The right player is turned 180 degrees about the vertical axis, opposite to the left
		// player's zero rotation.
		RightPlayer.transform.localEulerAngles = Vector3.up*180;
		//get bodies
		leftplayerbodies = LeftPlayer.GetComponentsInChildren<Transform>();
		rightplayerbodies = RightPlayer.GetComponentsInChildren<Transform>();
		//set tags
		foreach(var body in rightplayerbodies){
			body.tag = "Player2";
			body.gameObject.layer = 9;
		}
		foreach(var body in leftplayerbodies){
			body.tag = "Player1";
			body.gameObject.layer = 8;
		}
		if (GlobalValues.Is_Single_Player) {
			// The AI sits on the right player's fifth child and is switched on only in
			// single-player mode.
			RightPlayer.transform.GetChild (4).GetComponent<AI> ().enabled = true;
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
