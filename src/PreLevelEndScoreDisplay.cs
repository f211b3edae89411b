using UnityEngine;

/// <summary>
/// Scores a finished hole against par, keeps the par combo and plays the label reveal.
/// </summary>
public class PreLevelEndScoreDisplay : MonoBehaviour {
	
	// TextMeshes/Sprite Texts, resp.
	public SpriteText ShotTypeLabel; // Hole-in-One/Birdie/Eagle/Par/Bogey/etc.
	public SpriteText BaseScoreLabel;
	public SpriteText ParComboLabel;
	public SpriteText FinalScoreLabel;
	
	// TSR
	public Transform YellowDivider;

	public int finalScore = 0;
	public int strokes = 0;
	public int par = 0;
	public int combo = 0;

	//Scoring Rules
	
	// Basic Scoring
	
	/*
	Scoring
	Hole in 1 - 5000
	Under Par - Birdie 1500

	Eagle 2000
	Albatross 2500

	Par - even - 1000

	One Over par or bogey - 900
	2 over par/double bogey - 800	
	*/
	
	public void ShowTotalScore() {
		// Because we can't animate to the 0-scale, we have to reset it here, and animate to 1,1
		
		gameObject.SetActive(true);
		ShotTypeLabel.gameObject.SetActive(true);
		BaseScoreLabel.gameObject.SetActive(true);
		ParComboLabel.gameObject.SetActive(true);
		FinalScoreLabel.gameObject.SetActive(true);
		
		// Labels start at zero scale so ScaleTo can grow them to 1.
		ShotTypeLabel.transform.localScale = FinalScoreLabel.transform.localScale = ParComboLabel.transform.localScale = BaseScoreLabel.transform.localScale =
			new Vector3(0, 0, 1);
		
		par = GameManager.Instance.Par;
		// Strokes + 1 counts the putt that just sank the ball.
		strokes = GameManager.Instance.Strokes + 1;
		
		int totalScore = 0;

		// Holes at or under par add to the combo; any hole over par resets it to 0.
		if (strokes <= par) {
			GameManager.Instance.consecutiveOnParCount++;
		} else {
			GameManager.Instance.consecutiveOnParCount = 0;
		}
		
		combo = GameManager.Instance.consecutiveOnParCount;
		
		// A hole in one takes priority even on a par-1 hole.
		if (strokes == 1) {
		
			totalScore = 5000;
			ShotTypeLabel.Text = "HOLE IN ONE!";
		}
		else if (strokes == par) {
			totalScore = 1000;
			ShotTypeLabel.Text = "ON PAR!";
		}
		else if (strokes == (par - 1)) {
			totalScore = 1500;
			ShotTypeLabel.Text = "BIRDIE!";
		}
		else if (strokes == (par - 2)) {
			totalScore = 2000;
			ShotTypeLabel.Text = "EAGLE!";
		}
		else if (strokes == (par - 3)) {
			totalScore = 2500;
			ShotTypeLabel.Text = "ALBATROSS!";
		}
		else if (strokes == (par + 1)) {
			totalScore = 900;
			ShotTypeLabel.Text = "BOGEY!\n";
		}
		else if (strokes == (par + 2)) {
			totalScore = 800;
			ShotTypeLabel.Text = "DOUBLE\nBOGEY!\n";
		}
		else if (strokes >= (par + 3)) {
			// Three or more over par: 1000 - 100 per stroke, floored at 0. Example: 7 strokes
			// gives 300, 12 gives 0.
			totalScore = 1000 - 100 * strokes;
			
			// The floor keeps the score from going negative.
			if(totalScore < 0) {
				totalScore = 0;
			}
			
			ShotTypeLabel.Text = "IN THE HOLE!\n";	// 10,11,12 dog...
		}
		
		finalScore =  totalScore;
		
		BaseScoreLabel.Text = totalScore.ToString();
		ShotTypeLabel.Text += " " + totalScore.ToString();

		// The timings for this are best left to the gods...
		AnimManager.ScaleTo(ShotTypeLabel.transform, Vector3.one, 0.33f, EaseFunctions.Linear);
		AnimManager.WaitFor(BaseScoreLabel.transform, .5f);
		AnimManager.ScaleTo(BaseScoreLabel.transform, Vector3.one, 0.33f, EaseFunctions.Linear);

		AnimManager.WaitFor(ParComboLabel.transform, 1f);
		
 		// 1.5 s covers the base reveal; a combo adds 2 s for the final score label.
 		float totalWaitingTime = 1.5f;

		// And if we have a combo...
		if (combo > 1) {
			// Abuse TSRs
			ShotTypeLabel.transform.localPosition = new Vector3(-1.847f,  59, 0);		
			YellowDivider.gameObject.SetActive(true);
			
			ParComboLabel.Text   = "PAR COMBO X " + combo.ToString();
			FinalScoreLabel.Text = (totalScore * combo).ToString();
			
			AnimManager.ScaleTo(ParComboLabel.transform, Vector3.one, 0.33f, EaseFunctions.Linear);
			
			totalWaitingTime += 2.0f;
			
			AnimManager.WaitFor(FinalScoreLabel.transform, 2);
			AnimManager.ScaleTo(FinalScoreLabel.transform, Vector3.one, 0.33f, EaseFunctions.Linear);
		} else {
			// crappy thing!
			ShotTypeLabel.transform.localPosition = new Vector3(-1.847f, 0, 0);
			YellowDivider.gameObject.SetActive(false);
		}
		
		AnimManager.WaitFor(transform, totalWaitingTime);
		AnimManager.Callback(transform, OnFinishedShowingScore);
		
		// Make sure the strokes are "permanently" recorded.		
		GameManager.Instance.SetStrokesForCurrentHole(strokes);
		
	}
	
	public void OnFinishedShowingScore() {
		
		// Only play interstitial advertisement if goldenAcornsCollected is 3
		if(strokes <= par && GameManager.Instance.goldenAcornsCollected == 3) {
			GUIManager.Instance.PlayInterstitial();			
		} else {
			// Permanently record and transition
			GameManager.Instance.DestroyCurrentLevel();
			GUIManager.Instance.AnimateLevelEnd();					
		}
		
		
	}
	
	public void Hide() {
		ShotTypeLabel.gameObject.SetActive(false);
		BaseScoreLabel.gameObject.SetActive(false);
		ParComboLabel.gameObject.SetActive(false);
		FinalScoreLabel.gameObject.SetActive(false);
	}
	
	
}
