/*
 * Restores a saved fullscreen flag (default 1) at start and flips it and saves it on each mouse
 * release. Each time it resizes the screen and swaps the renderer texture to show the state.
 */
using UnityEngine;

public class ResolutionSet : MonoBehaviour {
	public bool FullScreen;
	public float Multiplier ;
	public Texture Tex;
	public Texture CheckTex;
	
	public void Start () 
	{
		if(PlayerPrefs.GetInt("FullScreen",1) == 0)
			FullScreen = false;
		if(PlayerPrefs.GetInt("FullScreen",1) == 1)
			FullScreen = true;
		
		// The bool's hash is 1 or 0, so the scale below is 1 or 0.5.
		Multiplier = FullScreen.GetHashCode();
		
		// A 1920×1080 desktop gives 1920×1080 fullscreen, or a 960×540 window.
		Screen.SetResolution(((int)(Screen.currentResolution.width*(Multiplier/2 + 0.5f))), ((int)(Screen.currentResolution.height*(Multiplier/2 + 0.5f))), FullScreen);
		
		if(FullScreen)
			GetComponent<Renderer>().material.mainTexture = CheckTex;
		else
			GetComponent<Renderer>().material.mainTexture = Tex;
		
	}
	
	
	public void OnMouseUp()
	{
		FullScreen = !FullScreen;
		
		Multiplier = FullScreen.GetHashCode();
		
		Screen.SetResolution(((int)(Screen.currentResolution.width*(Multiplier/2 + 0.5f))), ((int)(Screen.currentResolution.height*(Multiplier/2 + 0.5f))), FullScreen);
		PlayerPrefs.SetInt("FullScreen",FullScreen.GetHashCode());
		
		if(FullScreen)
			GetComponent<Renderer>().material.mainTexture = CheckTex;
		else
			GetComponent<Renderer>().material.mainTexture = Tex;
	}
}
