/*
 * This runs a beaver's tail through a timed loop: up, tell, down, tell, up. Each sprite
 * animation's completion calls OnAnimComplete, which reads state, waits the matching timer and
 * calls the next Do method through callbacks queued on this transform. The trigger callbacks track
 * whether the acorn is under the tail. While it is, the lowering tell and the drop play a blink
 * instead and leave state unchanged, so the same step repeats. tailCollisionZone is enabled only
 * once a drop animation has finished.
 */
using UnityEngine;

public class Beaver : MonoBehaviour {


	
	/// <summary>
	/// The state names the step whose animation is playing. OnAnimComplete uses it to choose the
	/// next delay and step.
	/// </summary>
	public enum State {
		TAIL_DOWN,
		TAIL_UP,
		TAIL_TELL_RAISE,
		TAIL_TELL_LOWER
	}
	public State state = State.TAIL_UP;

	public float upToTellTimer;		// time to wait in tail up state
	public float tellToDownTimer;		// time between the tell and anim to drop the tail
	
	public float downToTellTimer;		// time to wait in tail down state
	public float tellToUpTimer;		// time between the tell and the anim raise the tail


	/// <summary>
	/// This is written only by OnTriggerEnter and OnTriggerExit when the acorn enters or leaves
	/// this object's trigger.
	/// </summary>
	public bool isAcornUnderTailZone = false;

	public Collider tailDangerZone;
	public Collider tailCollisionZone;

	public AudioClip sfxTailDrop;

	// Use this for initialization
	void Start () {

		// The tail's collision zone starts off; only a finished drop in OnAnimComplete enables it.
		tailCollisionZone.enabled = false;

		DoTellForDroppingTail();		// Always start with a tell.
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DoTellForDroppingTail() {
		
		// Play animation
		string anim = null;
		if (isAcornUnderTailZone) {
			anim = "RaisedBlink";		// early tell
		} else {
			anim = "TellRaised";		// normal tell
		}
		

		PackedSprite sprite = GetComponent<PackedSprite>();		
		// The completion delegate is cleared before PlayAnim and set again after it, because this
		// one handler drives the whole cycle.
		sprite.SetAnimCompleteDelegate(null);
		sprite.PlayAnim(anim);
		sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );
		
		// Only the normal tell advances the state. After the early tell the state stays TAIL_UP,
		// so OnAnimComplete waits upToTellTimer and tells again, repeating until the acorn leaves.
		if (anim == "TellRaised") {
			state = State.TAIL_TELL_LOWER;
		}
	}
	
	public void DoDropTail() {


		
		// Play animation
		string anim = null;
		if (isAcornUnderTailZone) {
			anim = "RaisedBlink";		// flash blink
		} else {
			anim = "TailRaise";		// normal tell
		}
		

		PackedSprite sprite = GetComponent<PackedSprite>();		
		sprite.SetAnimCompleteDelegate(null);
		// The drop is the raise clip played backward. If the blink plays instead, the state stays
		// TAIL_TELL_LOWER and the drop is tried again after tellToDownTimer.
		sprite.PlayAnimInReverse(anim);
		sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );

		if (anim == "TailRaise") {
			state = State.TAIL_DOWN;
		}

		
	}
	
	public void DoTellForRaisingTail() {
		
		// Play animation
		PackedSprite sprite = GetComponent<PackedSprite>();		
		sprite.SetAnimCompleteDelegate(null);
		sprite.PlayAnim("BeaverTell");		// normal
		sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );
		
		state = State.TAIL_TELL_RAISE;
	}
	
	public void DoRaiseTail() {
		
		// Play animation
		
		PackedSprite sprite = GetComponent<PackedSprite>();		
		sprite.SetAnimCompleteDelegate(null);
		sprite.PlayAnim("TailRaise");		// normal
		sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate(OnAnimComplete)  );
		
		
		
		state = State.TAIL_UP;
		
		// Collision is switched off by a callback queued 0.5 s after the raise starts.
		AnimManager.WaitFor( transform, 0.5f );
		AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( DisableTailZoneCollision) );
	}

	

	public void DisableTailZoneCollision() {
		tailCollisionZone.enabled = false;
	}
	
	/// <summary>
	/// Each branch queues a wait and then the next step on this transform, so the four timers are
	/// the pauses between animations.
	/// </summary>
	public void OnAnimComplete( SpriteBase sprite ) {
		
		if (state == State.TAIL_TELL_LOWER) {
			AnimManager.WaitFor( transform, tellToDownTimer );
			AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( DoDropTail) );
			tailCollisionZone.enabled = false;
		} else if (state == State.TAIL_DOWN) {
			AnimManager.WaitFor( transform, downToTellTimer );
			AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( DoTellForRaisingTail) );
			if (audio && sfxTailDrop) {
				audio.PlayOneShot(sfxTailDrop);
			}
			// Only this branch, after the drop animation ends, makes the tail's collider active.
			tailCollisionZone.enabled = true;
		} else if (state == State.TAIL_TELL_RAISE) {
			AnimManager.WaitFor( transform, tellToUpTimer );
			AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( DoRaiseTail) );
			tailCollisionZone.enabled = false;
		} else if (state == State.TAIL_UP) {
			AnimManager.WaitFor( transform, upToTellTimer );
			AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( DoTellForDroppingTail) );
			tailCollisionZone.enabled = false;
		}
		
	}



	private void OnTriggerEnter(Collider pCollider) {

		// Without a GameManager there is no acorn to compare with, so the event is only logged.
		if (GameManager.Instance == null) {
			Debug.LogWarning("GameManager has no instance.");
			return;
		}

		if(pCollider.transform == GameManager.Instance.Acorn)
		{
			isAcornUnderTailZone = true;
		}

	}

	private void OnTriggerExit(Collider pCollider) {


		if (GameManager.Instance == null) {
			Debug.LogWarning("GameManager has no instance.");
			return;
		}


		if(pCollider.transform == GameManager.Instance.Acorn)
		{
			isAcornUnderTailZone = false;
		}


	}

}
