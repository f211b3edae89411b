/*
 * Restarts each assigned animation from its start by stopping, rewinding and replaying it.
 */
using UnityEngine;

public class SquirrelInterstitial : MonoBehaviour {
	
	public Animation[] AllAnimations;
	
	public void PlayAnimations() {
		foreach(Animation anim in AllAnimations) {
			anim.Stop();
			anim.Rewind();
			anim.Play();
		}
	}
}
