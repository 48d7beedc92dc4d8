/*
 * Animates a loading label by cycling through Loading., Loading. . and Loading. . . every 0.2
 * seconds. The bare Loading text only starts the cycle, and any other text stays unchanged while
 * the timer keeps running.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextChangingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("TextChanging", 0.2f);
	}

	void TextChanging(){
		if (this.GetComponent<Text>().text == "Loading") {
			this.GetComponent<Text>().text = "Loading.";
		} else if (this.GetComponent<Text>().text == "Loading.") {
			this.GetComponent<Text>().text = "Loading. .";
		} else if (this.GetComponent<Text>().text == "Loading. .") {
			this.GetComponent<Text>().text = "Loading. . .";
		} else if (this.GetComponent<Text>().text == "Loading. . .") {
			this.GetComponent<Text>().text = "Loading.";
		}
		Invoke ("TextChanging", 0.2f);
	}
}
