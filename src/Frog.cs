/*
 * This drives a frog through a random loop using sprite completion callbacks. After each idle or
 * blink animation it either blinks again or plays a tell; the tell leads to the lash, and 0.5 s
 * after the lash ends the tongue returns. A collider animation on tongueBoxColliderAnimation is
 * played alongside the tongue sprite. While the acorn is inside this trigger, willNotLash allows
 * blinks only.
 */
using UnityEngine;

public class Frog : MonoBehaviour {

	public enum FrogState {
		IDLE = 0,
		TONGUE_TELL = 1,
		TONGUE_OUT = 2,
		TONGUE_IN = 3
	}
	
	public FrogState frogState = FrogState.IDLE;
	
	public Transform tongueBoxColliderAnimation;

	public int minBlinkTime = 2;
	public int maxBlinkTime = 4;
	
	public bool willNotLash = false;

	public AudioClip sfxLash;

	// Use this for initialization
	void Start () {
	
		GetComponent<PackedSprite>().SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );
		
		DoBlink();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	private void DoBlink() {
		

		
		frogState = FrogState.IDLE;
		// Both bounds are ints, so the int overload of Random.Range is used and the maximum is
		// excluded. With the defaults 2 and 4 the wait is 2 or 3 seconds, never 4.
		float time = Random.Range( minBlinkTime, maxBlinkTime );
		
		AnimManager.WaitFor( transform, time );
		AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( PlayBlinkAnim ) );
		
	}
	
	private void PlayBlinkAnim() {
		GetComponent<PackedSprite>().PlayAnim( "BlinkIdle" );
	}
	
	
	
	private void DoTongueTell() {
		PlayTongueTell();
		
	}
	
	private void PlayTongueTell() {
		
		PackedSprite sprite = GetComponent<PackedSprite>();		
		sprite.SetAnimCompleteDelegate(null);
		sprite.StopAnim();
		sprite.PlayAnim("TongueTell");
		sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );
		// The state is set after the animation starts, and the next completion reads it to start
		// the lash.
		frogState = FrogState.TONGUE_TELL;
		
	}
	
	
	
	public void OnCompleteTonugeLashTell( PackedSprite sprite) {
	
		frogState = FrogState.TONGUE_OUT;
		DoTongueLash();
		
	}	
	
	private void DoTongueLash() {
		PlayTongueLash();	
		
	}
	
	private void PlayTongueLash() {
		
		// Reset anim
		tongueBoxColliderAnimation.animation.Stop("TongueInColliderAnimation");
		// Both collider clips are stopped and rewound first, so the out clip always starts from
		// its beginning.
		tongueBoxColliderAnimation.animation.Stop("TongueOutColliderAnimation");
		tongueBoxColliderAnimation.animation.Rewind("TongueInColliderAnimation");
		tongueBoxColliderAnimation.animation.Rewind("TongueOutColliderAnimation");
		
		
		GetComponent<PackedSprite>().PlayAnim("TongueOut");
		tongueBoxColliderAnimation.animation.Play("TongueOutColliderAnimation");
		
		frogState = FrogState.TONGUE_OUT;


		if (audio && sfxLash) {
			audio.PlayOneShot(sfxLash);
		}

	}
	
	
	
	
	
	public void DoTongueReturn() {
		PlayTongueReturn();
	}
	
	private void PlayTongueReturn() {
		
	
		// TONGUE_IN falls to OnAnimComplete's last branch, so finishing the return leads to
		// another blink-or-lash choice.
		frogState = FrogState.TONGUE_IN;

		// Reset anim
		tongueBoxColliderAnimation.animation.Stop("TongueInColliderAnimation");
		tongueBoxColliderAnimation.animation.Stop("TongueOutColliderAnimation");
		tongueBoxColliderAnimation.animation.Rewind("TongueInColliderAnimation");
		tongueBoxColliderAnimation.animation.Rewind("TongueOutColliderAnimation");

		GetComponent<PackedSprite>().PlayAnim("TongueIn");
		tongueBoxColliderAnimation.animation.Play("TongueInColliderAnimation");	
		
	}
	
	
		
	private void OnAnimComplete( SpriteBase sprite ) {

		if (frogState == FrogState.TONGUE_TELL) {
			DoTongueLash();
		}
		else if (frogState == FrogState.TONGUE_OUT) {
			
			// The tongue stays out for 0.5 s after the lash animation ends, then returns.
			AnimManager.WaitFor( transform, 0.5f );
			AnimManager.Callback( transform, new CallBackAction.NotifyDelegate(DoTongueReturn) );
		}
		else {
			if (willNotLash) {
				DoBlink();
			}
			else {
				
				// The int range gives 0 to 99, with 50 even and 50 odd values, so a blink and a
				// tell are equally likely.
				if (Random.Range(0,100) % 2 == 0) {
					DoBlink();
				}
				else {
					DoTongueTell();
				}				
			}

		}
	}
	
	
	public void OnTriggerEnter( Collider collider ) {
		if (GameManager.Instance == null) {
			return;
		}
		
		if (collider.transform == GameManager.Instance.Acorn) {
			// This only blocks future lashes; a tell or lash already under way still completes.
			willNotLash = true;
		}
	}
	
	public void OnTriggerExit( Collider collider ) {
		if (GameManager.Instance == null) {
			return;
		}
		
		if (collider.transform == GameManager.Instance.Acorn) {
			willNotLash = false;
		}
	}
	
}
