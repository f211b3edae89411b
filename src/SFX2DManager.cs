/*
 * Plays one-shot sound effects and random squirrel voice lines on the required AudioSource. The
 * first instance to start becomes the static Instance and reports itself to the game manager when
 * one exists. Random voice picks avoid repeating the previous pick whenever the list holds more
 * than one clip.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFX2DManager : MonoBehaviour {


	public static SFX2DManager Instance;

	public AudioClip 	sfxAcornPutt;
	public AudioClip 	sfxAcornDrive;
	public AudioClip 	sfxGoldenAcornCollect;
	public AudioClip 	sfxAcornInHole;
	public AudioClip 	sfxButtonClick;
	public AudioClip 	sfxScoreTally;
	public AudioClip	sfxWallCollide;
	public AudioClip	sfxRockCollide;
	public AudioClip	sfxCheeringSmaller;
	public AudioClip	sfxCheeringGreater;
	public AudioClip	sfxKudosIn;
	public AudioClip	sfxKudosOut;
	public AudioClip	sfxScorePopin;
	public AudioClip	sfxPortalIn;
	public AudioClip	sfxPortalOut;

	public AudioClip[]	squirrelCheersVO;
	private AudioClip	lastSquirrelCheer;

	public AudioClip[]	squirrelFrustratedVO;
	private AudioClip	lastSquirrelFrustrated;

	public float volume = 1.0f;

	public void PlayRandomSquirrelCheer(){
		// Seeding the pick with the last clip makes the loop draw at least once and redraw until
		// the clip differs. Range excludes its upper bound, so with three clips and the last at
		// index 1, it redraws until it gets index 0 or 2. A single-clip list stops after one draw.
		AudioClip newClip = lastSquirrelCheer;
		if (squirrelCheersVO.Length > 0){
			while(newClip == lastSquirrelCheer){
				newClip = squirrelCheersVO[UnityEngine.Random.Range(0, squirrelCheersVO.Length)];
				if (squirrelCheersVO.Length == 1){
					break;
				}
			}
			lastSquirrelCheer = newClip;
			audio.PlayOneShot(newClip);
		}
	}

	public void PlayRandomSquirrelFrustration(){
		// This uses the same no-repeat draw as the cheer method, kept separately for the
		// frustrated lines.
		AudioClip newClip = lastSquirrelFrustrated;
		if (squirrelFrustratedVO.Length > 0){
			while(newClip == lastSquirrelFrustrated){
				newClip = squirrelFrustratedVO[UnityEngine.Random.Range(0, squirrelFrustratedVO.Length)];
				if (squirrelFrustratedVO.Length == 1){
					break;
				}
			}
			lastSquirrelFrustrated = newClip;
			audio.PlayOneShot(newClip);
		}
	}

	void Start(){
		if (Instance == null) {
			Instance = this;
		}
		if (GameManager.Instance) GameManager.Instance.OnSFX2DManagerStart(this);
	}

	public void PlaySFX(AudioClip sfx){
		if (audio && sfx){
			// The stored volume is applied again before each effect, so every one-shot plays at
			// the current setting.
			audio.volume = volume;
			audio.PlayOneShot(sfx);
		}
	}

	public void SetVolume(float pValue){
		volume = pValue;
		audio.volume = volume;
	}

	public void PlayButtonSFX(){
		PlaySFX(sfxButtonClick);
	}

}
