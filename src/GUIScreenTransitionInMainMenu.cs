/*
 * Animates the main menu squirrel in from the right and shows an optional one-shot speech bubble.
 * The squirrel's resting local position is captured once, in Awake or Start. Each TransitionIn
 * offsets it 700 units right, plays the acorn sound after 0.1 s and eases it back over 1 s.
 * Callers set squirrelSpeechType before TransitionIn; it is then reset to NONE, and the bubble
 * hides itself after 6 s.
 */
using UnityEngine;

public class GUIScreenTransitionInMainMenu : GUIScreenTransitionIn {
	
	public Transform Squirrel;
	public Transform SpeechBubble;
	public SpriteText SpeechText;
	public Vector3 originalSquirrelPosition;
	
	public SquirrelSpeechType squirrelSpeechType = SquirrelSpeechType.NONE;
	
	public enum SquirrelSpeechType {
		NONE,
		SUCCESS,
		TRY_AGAIN
	}
	
	/// <summary>
	/// This flag makes the position capture happen at most once across Awake and Start.
	/// </summary>
	public bool needOriginalPos = true;
	
	// Use this for initialization
	void Awake () {
		if (Squirrel && needOriginalPos) {
			originalSquirrelPosition = Squirrel.localPosition;
			needOriginalPos = false;
		}
	}
	
	void Start () {
		if (Squirrel && needOriginalPos) {
			originalSquirrelPosition = Squirrel.localPosition;
			needOriginalPos = false;
		}
	}
	
	public void PlaySquirrelSFX() {
		SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxAcornInHole);
	}
	
	public override void TransitionIn() {
		
		gameObject.SetActive(true);
		
		// Set up the squirrel
		if (Squirrel) {
			Squirrel.localPosition = new Vector3(originalSquirrelPosition.x + 700.0f, originalSquirrelPosition.y, originalSquirrelPosition.z);
			AnimManager.WaitFor(transform, 0.1f);
			AnimManager.Callback(transform, PlaySquirrelSFX);
			AnimManager.MoveTo(Squirrel, originalSquirrelPosition, 1f, EaseFunctions.BackEaseOut, Space.Self);
		}
				
		if (SpeechBubble) {
			SpeechBubble.gameObject.SetActive(false);
			
			if (squirrelSpeechType == SquirrelSpeechType.SUCCESS) {
				SpeechBubble.gameObject.SetActive(true);
				SpeechText.Text = "SUCCESS!";
			}
			if (squirrelSpeechType == SquirrelSpeechType.TRY_AGAIN) {
				SpeechBubble.gameObject.SetActive(true);
				SpeechText.Text = "OOPS! PLEASE\n TRY AGAIN";
			}
			
			AnimManager.WaitFor(SpeechBubble, 6.0f);
			AnimManager.Callback(SpeechBubble, DisappearSpeechBubble);
			
			// Once it's been used, reset it
			squirrelSpeechType = SquirrelSpeechType.NONE;
		}
	}
	
	public void DisappearSpeechBubble() {
		if (SpeechBubble) {
			SpeechBubble.gameObject.SetActive(false);
		}
	}	
}
