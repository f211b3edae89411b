/*
 * Shows the in-game pause menu, resets it to its base view, keeps the game visible and freezes
 * time with timeScale 0.
 */
using UnityEngine;

public class GUIScreenTransitionInGameMenu : GUIScreenTransitionIn {
	
	public override void TransitionIn() {
		gameObject.SetActive(true);
				
		GetComponent<InGameMenuControls>().ShowDefaultView();
		GameManager.Instance.GameTransform.gameObject.SetActive(true);
		Time.timeScale = 0;		
	}
}
