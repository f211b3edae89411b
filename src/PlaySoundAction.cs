/*
 * Plays a sound through SoundManager when stopped. The inherited Completed is true, so this
 * happens on the first Update after Start.
 */
using UnityEngine;

public class PlaySoundAction : Action {
    //this action plays a sound when it completes
	
	private SoundManager.SoundID SoundID;
    public PlaySoundAction(Transform spr, SoundManager.SoundID sound) : base(spr) { SoundID = sound;  }


    protected static System.Type _callbackType = null;
    public override void Start(Transform spr) {
        base.Start(spr);
    }
    public override void Stop(Transform obj) {
		SoundManager.Instance.PlaySound(SoundID);
		base.Stop(obj);
    }
}
