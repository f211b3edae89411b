/*
 * At startup, allows auto-rotation only to the two portrait orientations, plays a full-screen
 * intro movie on white with its controls hidden, and then loads the game scene.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {

	void Start() {
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Handheld.PlayFullScreenMovie("Android-Coin-Vertical-HD-1920.mp4", Color.white, FullScreenMovieControlMode.Hidden);

		LoadGame();
	}

	public Camera GUICam;
	
	public void LoadGame(){
		Application.LoadLevel("GameScene");
	}
}
