/*
 * Fills the end-of-course scorecard from GameManager totals, then plays a squirrel entrance with
 * confetti and records the best total strokes. TransitionIn writes the scorecard texts, parks the
 * squirrel at x -650 with its confetti off, and queues MoveSquirrelIn on AnimManager after 0.4 s.
 * MoveSquirrelIn then slides the squirrel to x -219 and restarts the shower.
 */
using UnityEngine;

public class GUIScreenTransitionInGameEnd : GUIScreenTransitionIn {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public override void TransitionIn() {
		
		gameObject.SetActive(true);
								
		Scorecard sc = GetComponentInChildren<Scorecard>();
		sc.StrokesForCourse.GetComponent<SpriteText>().Text = "/ " + GameManager.Instance.GetStrokesForTheCourse().ToString();
		sc.ParIndicator.GetComponent<SpriteText>().Text     = GameManager.Instance.GetStrokesForTheCourse().ToString();
		sc.Score.GetComponent<SpriteText>().Text = GameManager.Instance.GetTotalScoreForLevelsInCurrentPlaythrough().ToString();
		sc.NutsCollectedTotal.GetComponent<SpriteText>().Text = GameManager.Instance.GetAllAcornsCollected().ToString();
		
		// final strokes for each hole
		string[] strokesPerHole = GameManager.Instance.GetStrokesForTheCourseAsStringArray();
		
		// The loop is bounded by the strokes array, so StrokesPerHoleFields needs at least that
		// many entries or indexing throws.
		for(int i = 0; i < strokesPerHole.Length; i++) {
			sc.StrokesPerHoleFields[i].GetComponent<SpriteText>().Text = strokesPerHole[i];
		}
		
		sc.ParForCourse.GetComponent<SpriteText>().Text = "/ " + GameManager.Instance.GetParForTheCourse().ToString();
		sc.NutsForCourse.GetComponent<SpriteText>().Text = "/ " + 54.ToString();
		
		
		Transform squirrel = transform.FindChild("Squirrel");
		
		// The confetti is stopped and deactivated here so it only plays after MoveSquirrelIn
		// re-enables it.
		ParticleSystem confetti = squirrel.FindChild("Particle SystemShower").particleSystem;
		confetti.Stop();
		confetti.gameObject.SetActive(false);
		squirrel.localPosition = new Vector3(-650,-400,-766);		
		
		AnimManager.WaitFor(transform, 0.4f);
		AnimManager.Callback(transform, MoveSquirrelIn);
				
		// it's equal to zero if the player never finishes playthrough
		int bestGameStrokes = GameManager.Instance.BestTotalStrokes;
		
		// A stored 0 means no finished playthrough, so the current total becomes the best;
		// otherwise the lower total is kept. Example: stored 40 and current 37 gives 37; stored 35
		// and current 37 keeps 35.
		if( bestGameStrokes == 0 ) {
			bestGameStrokes = GameManager.Instance.GetStrokesForTheCourse();
		} else {
			// if bestGameStrokes is more than current stroke, update it
			if( bestGameStrokes > GameManager.Instance.GetStrokesForTheCourse() ) {
				bestGameStrokes = GameManager.Instance.GetStrokesForTheCourse();
			}
		}
		
		GameManager.Instance.BestTotalStrokes = bestGameStrokes;	
		sc.BestGameText.GetComponent<SpriteText>().Text = bestGameStrokes.ToString();
	}
	
	public void MoveSquirrelIn() {
		Transform squirrel = transform.FindChild("Squirrel");		
		AnimManager.MoveTo(squirrel, new Vector3(-219,-400,-766), 1.0f, EaseFunctions.ExpoEaseOut, Space.Self);
		
		ParticleSystem squirrelConfetti = squirrel.FindChild("Particle SystemShower").particleSystem;
		
		squirrelConfetti.gameObject.SetActive(true);
		// Stopping before Play restarts the shower from its beginning even if it was still
		// running.
		squirrelConfetti.Stop();
		squirrelConfetti.Play();	
	}
}
