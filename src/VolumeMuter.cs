/*
 * Mutes or restores this object's AudioSource, starting from the GameManager's SFX mute setting.
 */
using UnityEngine;

public class VolumeMuter : MonoBehaviour
{
    private bool _isMute;
    public float originalVolume = 0;

	// Use this for initialization
	void Start ()
    {
        originalVolume = audio.volume;

        if (GameManager.Instance)
        {
            IsMute = GameManager.Instance.IsSFXMute;
        }
	}

    public bool IsMute
    {
        get { return _isMute; }
        set
        {
            // Unmuting uses SFX2DManager's volume when one exists; otherwise it uses the volume
            // captured in Start, so 0.8 comes back as 0.8.
            _isMute = value;

            if (value)
            {
                audio.volume = 0;
            }
            else if (SFX2DManager.Instance == null)
            {
                audio.volume = originalVolume;
            }
            else
            {
                audio.volume = SFX2DManager.Instance.volume;
            }
        }
    }
}
