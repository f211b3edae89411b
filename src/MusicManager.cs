/*
 * Plays one background music track on the required AudioSource, chosen from a static track
 * setting. The first instance to start becomes the shared instance. QueueStartingTrack records the
 * track and plays it at once if that instance exists; otherwise Start plays it later. Start also
 * reports itself to the game manager when one exists.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : MonoBehaviour {

	public enum Track {
		TITLE,
		IN_GAME,
		NONE
	}

	public static Track currentlyPlaying = Track.NONE;

	public AudioClip musicGameplay;
	public AudioClip musicTitle;

	private AudioClip currentlyPlayingClip = null;

	private static MusicManager self;
	public float volume = 1.0f;

	void Start(){
		if (self == null) {
			self = this;
		}

		PlayMusic(currentlyPlaying);
		if (GameManager.Instance) GameManager.Instance.OnMusicManagerStart(this);
	}

	public static void QueueStartingTrack(Track trackName){
		currentlyPlaying = trackName;

		if (self) {
			self.PlayMusic(currentlyPlaying);
		}
	}

	public static MusicManager Instance {
		get {
			return self;
		}
	}

	public void PlayMusic(Track pTrack){
		AudioClip clip = null;

		if (pTrack == Track.IN_GAME){
			clip = musicGameplay;
		}else if (pTrack == Track.TITLE){
			clip = musicTitle;
		}else if (pTrack ==Track.NONE){
			clip = null;
		}

		// Asking for the clip that is already playing returns early, so playback does not restart;
		// NONE or an unassigned clip stops the audio instead.
		if (clip){
			if (currentlyPlayingClip == clip){
				return;
			}

			currentlyPlayingClip = clip;
			audio.Stop();
			audio.clip = clip;
			audio.Play();
			audio.volume = volume;
		}else{
			currentlyPlayingClip = clip;
			audio.Stop();
		}

	}

	public void SetVolume(float pValue){
		volume = pValue;
		if (audio){
			audio.volume = volume;
		}
	}
}
