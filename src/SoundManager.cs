/*
 * Plays and stops sounds by ID through AudioSource children found under Listener; MusicBG is the
 * only ID. Muting stops the music and makes PlaySound do nothing, while QueueSound wraps a sound
 * in an action added to AnimManager.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum SoundID
    {
        MusicBG
    }

    public static SoundManager Instance
    {
        get
        {
            // Found by scene path on every access rather than stored.
            return GameObject.Find("Managers/SoundManager").GetComponent<SoundManager>();
        }
    }

    public Transform Listener;
    
    bool _Mute;
    public bool Mute
    {
        get { return _Mute; }
        // Setting Mute to true stops the music at once; clearing it does not restart it.
        set { _Mute = value;
            if(_Mute)
            {
                StopSound(SoundID.MusicBG);
            }
        }
    }


    public void QueueSound(Transform spr, SoundID sound)
    {
        PlaySoundAction a = new PlaySoundAction(spr, sound);
        AnimManager.Instance.AddAction(a);
    }

    AudioSource GetSource(string name)
    {
        // Sources are found by child path under Listener, such as "Sounds/Music".
        return Listener.FindChild(name).GetComponent<AudioSource>();
    }

    public void StopSound(SoundID sound)
    {
        if (sound == SoundID.MusicBG)
        {
            GetSource("Sounds/Music").Stop();
        }

    }

    public void PlaySound(SoundID sound)
    {

        if (Mute == false)
        {
            if (sound == SoundID.MusicBG)
            {
                GetSource("Sounds/Music").Play();
            }
        }

    }
}
