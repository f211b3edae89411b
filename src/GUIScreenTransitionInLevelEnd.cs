/*
 * Builds the level-end screen. It turns the hole's displayed score into a final level score,
 * records that with GameManager, fills the scorecard and slides the squirrel in. It then decides
 * which speech bubble and buttons appear. The score is read from PreLevelEndScoreDisplay, so that
 * display must have set finalScore and combo before TransitionIn runs. The best score per level
 * persists in PlayerPrefs under "scoreLevel" plus the chosen level number.
 */
using UnityEngine;

public class GUIScreenTransitionInLevelEnd : GUIScreenTransitionIn {
	
	public Transform PreLevelEndScoreDisplayRoot;
	public Transform NextLevelButtonTSR;
	public Transform ContinueButtonTSR;
	public Transform SquirrelTF;
	public Transform PanelToHideBestStrokes;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void TransitionIn() {
		
		gameObject.SetActive(true);
								
		Scorecard sc = GetComponentInChildren<Scorecard>();
		
		// save the level score
		// apply bonus to the score
		int goldenAcornCollected = GameManager.Instance.goldenAcornsCollected;
		PreLevelEndScoreDisplay preLevelEndScoreDisplay = PreLevelEndScoreDisplayRoot.GetComponent<PreLevelEndScoreDisplay>();
		// The base score is multiplied by combo before any bonus. Combo is 0 after an over-par
		// hole, which makes the base 0. Example: finalScore 1500 with combo 2 gives 3000.
		int finalLevelScore = preLevelEndScoreDisplay.finalScore * preLevelEndScoreDisplay.combo;

		// Golden acorn bonuses stack: 1 acorn adds 500, 2 add 1500 and 3 add 3500. Example: a base
		// of 3000 with 3 acorns gives 6500.
		if(goldenAcornCollected >= 1) {
			finalLevelScore += 500;	
		}
		
		if(goldenAcornCollected >= 2) {
			finalLevelScore += 1000;	
		}
		
		if(goldenAcornCollected == 3) {
			finalLevelScore += 2000;	
		}
		
		GameManager.Instance.RecordScoreForLevel(finalLevelScore);
		
		
		sc.StrokesForCourse.GetComponent<SpriteText>().Text = "/ " + GameManager.Instance.GetStrokesForTheCourse().ToString();
		sc.ParIndicator.GetComponent<SpriteText>().Text     = GameManager.Instance.GetStrokesForTheCourse().ToString();
		sc.Score.GetComponent<SpriteText>().Text = GameManager.Instance.GetTotalScoreForLevelsInCurrentPlaythrough().ToString();
		sc.NutsCollectedTotal.GetComponent<SpriteText>().Text = GameManager.Instance.GetAllAcornsCollected().ToString();
		
		// final strokes for each hole
		string[] strokesPerHole = GameManager.Instance.GetStrokesForTheCourseAsStringArray();
		
		for(int i = 0; i < strokesPerHole.Length; i++) {
			sc.StrokesPerHoleFields[i].GetComponent<SpriteText>().Text = strokesPerHole[i];
		}
		
		sc.ParForCourse.GetComponent<SpriteText>().Text = "/ " + GameManager.Instance.GetParForTheCourse().ToString();
		sc.NutsForCourse.GetComponent<SpriteText>().Text = "/ " + 54.ToString();
		
		Vector3 originalPosition = SquirrelTF.localPosition;		
		
		// The squirrel is placed 400 units left of its current local position and eases back to it
		// over 0.33 s.
		SquirrelTF.localPosition = new Vector3(originalPosition.x - 400, originalPosition.y, originalPosition.z);		
		
		AnimManager.MoveTo(SquirrelTF, originalPosition, 0.33f, EaseFunctions.CubicEaseOut, Space.Self);

		string strPreviousLevelScoreKey = "scoreLevel" + GameManager.Instance.ChosenLevel;
		int previousLevelScoreValue = PlayerPrefs.GetInt(strPreviousLevelScoreKey, 0);
		
		// A score equal to the stored best is neither saved nor celebrated. A stored 0 means there
		// is no earlier record, so the first score is saved without the 'new best' bubble.
		if(finalLevelScore <= previousLevelScoreValue) {
			// no show 'new best'
			SquirrelTF.FindChild("SpeechBubble").gameObject.SetActive(false);
		} else {
			
			// save the new value as the best score
			PlayerPrefs.SetInt(strPreviousLevelScoreKey, finalLevelScore);
			
			// it is zero for game's first opening
			if(previousLevelScoreValue == 0) {
				
				// this means this is first score record after tutorial
				// so, no need to show 'New Best'
				SquirrelTF.FindChild("SpeechBubble").gameObject.SetActive(false);
			} else {
				
				// show 'new best'
				SquirrelTF.FindChild("SpeechBubble").gameObject.SetActive(true);
			}
		}
		
		// Only level 3 without a scanned app coin shows the unlock prompt and Continue; every
		// other case shows Next Level.
		if(GameManager.Instance.IsAppCoinScanned() || GameManager.Instance.ChosenLevel != 3) {
			SquirrelTF.FindChild("UnlockFullGame").gameObject.SetActive(false);
			
			ContinueButtonTSR.gameObject.SetActive(false);
			NextLevelButtonTSR.gameObject.SetActive(true);
		} else {
			SquirrelTF.FindChild("UnlockFullGame").gameObject.SetActive(true);
			
			ContinueButtonTSR.gameObject.SetActive(true);
			NextLevelButtonTSR.gameObject.SetActive(false);			
		}
		
		//An alternative to managing this in the editor by animating TSRs:
		if (PanelToHideBestStrokes != null) {
			// The panel covers the best-strokes text until the whole game has been finished once;
			// after that, BestTotalStrokes is written into it.
			bool gameHasBeenFinished = GameManager.Instance.HasFinishedEntireGameAtLeastOnce();
			PanelToHideBestStrokes.gameObject.SetActive(!gameHasBeenFinished);
			
			if (gameHasBeenFinished) {
				int bestGameStrokes = GameManager.Instance.BestTotalStrokes;
				sc.BestGameText.GetComponent<SpriteText>().Text = bestGameStrokes.ToString();
			}
		}
		
	}
}
