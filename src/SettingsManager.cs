/*
 * Drives two slider knobs that set music and sound volume. Start reads both saved volumes, which
 * default to 1, moves each knob right of its start position by the backing width times the volume,
 * and registers the drag callbacks. Each drag keeps the knob between its start and the start plus
 * the backing width and holds it at its start height and depth. It then turns the horizontal
 * offset into a volume from 0 to 1, sends that volume to its audio manager, and rescales both
 * backings through UpdateBackings.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour {

	private float musicVolume = 1f;
	private float soundVolume = 1f;

	public UIInteractivePanel MusicKnob;
	public UIInteractivePanel SoundKnob;

	public PackedSprite MusicBacking;
	public PackedSprite SoundBacking;

	private float soundWidth;
	private float musicWidth;

	private Vector3 originalMusicPosition;
	private Vector3 originalSoundPosition;

	public static SettingsManager SharedManager;

	void Start(){
		SharedManager = this;
		musicVolume = PlayerPrefs.GetFloat ("MusicVolume", 1f);
		soundVolume = PlayerPrefs.GetFloat ("SoundVolume", 1f);

		Debug.Log ("Music Volume: " + musicVolume.ToString () + " Sound Volume: " + soundVolume.ToString ());

		// These positions are recorded before the knobs move below, so they mark volume 0 and
		// serve as the left limit for the drag clamps.
		originalMusicPosition = MusicKnob.transform.localPosition;
		originalSoundPosition = SoundKnob.transform.localPosition;

		musicWidth = MusicBacking.width;
		soundWidth = SoundBacking.width;

		// For example, a backing width of 200 and a saved volume of 0.5 move the knob 100 units to
		// the right.
		MusicKnob.transform.localPosition = MusicKnob.transform.localPosition + Vector3.right * musicWidth * musicVolume;

		SoundKnob.transform.localPosition = SoundKnob.transform.localPosition + Vector3.right * soundWidth * soundVolume;

		Debug.Log ("setting drag delegate " + musicWidth.ToString ());
		MusicKnob.SetDragDelegate (new EZDragDelegate (MusicKnobDragged));
		SoundKnob.SetDragDelegate (new EZDragDelegate (SoundKnobDragged));
	}

	public void UpdateBackings(){
		// Each backing is scaled horizontally by its volume, so a volume of 0.25 shows a
		// quarter-width bar. Both volumes are then pushed to the audio managers, which need their
		// shared instances to exist.
		SoundBacking.transform.localScale = new Vector3(soundVolume, 1f, 1f);
		MusicBacking.transform.localScale = new Vector3(musicVolume, 1f, 1f);
		Debug.Log ("update backings");
		MusicManager.Instance.SetVolume (musicVolume);
		SFX2DManager.Instance.SetVolume (soundVolume);
	}

	public void MusicKnobDragged( IUIObject obj , ref POINTER_INFO info  ) {
		Debug.Log ("musicknob drag");
		if (MusicKnob.transform.localPosition.x < originalMusicPosition.x) {
			MusicKnob.transform.localPosition = originalMusicPosition;
		}

		if (MusicKnob.transform.localPosition.x > (originalMusicPosition.x + musicWidth)){
			MusicKnob.transform.localPosition = originalMusicPosition + Vector3.right * musicWidth;
		}

		// Only the dragged x survives; y and z go back to their start values, so the knob slides
		// along a single line.
		MusicKnob.transform.localPosition = new Vector3 (MusicKnob.transform.localPosition.x, originalMusicPosition.y, originalMusicPosition.z);

		// For example, a start x of 10, a width of 200 and a knob at x 110 give a volume of 0.5.
		float value = Mathf.Clamp ((MusicKnob.transform.localPosition.x - originalMusicPosition.x) / (musicWidth), 0f, 1f);
		MusicManager.Instance.SetVolume (value);
		musicVolume = value;
		UpdateBackings ();
	}

	public void SoundKnobDragged( IUIObject obj , ref POINTER_INFO info  ) {
		Debug.Log ("sound knob drag");
		if (SoundKnob.transform.localPosition.x < originalSoundPosition.x){
			SoundKnob.transform.localPosition = originalSoundPosition;
		}
		
		if (SoundKnob.transform.localPosition.x > (originalSoundPosition.x + soundWidth)){
			SoundKnob.transform.localPosition = originalSoundPosition + Vector3.right * soundWidth;
		}
		
		SoundKnob.transform.localPosition = new Vector3 (SoundKnob.transform.localPosition.x, originalSoundPosition.y, originalSoundPosition.z);

		float value = Mathf.Clamp ((SoundKnob.transform.localPosition.x - originalSoundPosition.x) / (soundWidth), 0f, 1f);
		SFX2DManager.Instance.SetVolume (value);
		soundVolume = value;
		UpdateBackings ();
	}

}
