/**
 * Beetle.cs
 * 
 * Beetle script. When we collide with a beetle it plays a sfx
 */
using UnityEngine;

[RequireComponent ( typeof( AudioSource) )]
public class Beetle : MonoBehaviour {
	
	//
	// Public properties
	//
	public AudioClip sfxBeetleCollide;		// Sfx played on collision
	
	/*
	 * Called when we collide with an object. Plays a sound if we're the acorn.
	 */
	public void OnCollisionEnter( Collision pCollision ) {
		if( GameManager.Instance == null )
			return;
		
		// Only the acorn triggers the sound; collisions with anything else are ignored.
		if( pCollision.transform == GameManager.Instance.Acorn )
		{
			if( audio && sfxBeetleCollide )
			{
			    Debug.Log ( " you should play beetle collide sound." );
                // Matches the shared 2D SFX volume before playing.
                audio.volume = SFX2DManager.Instance.volume;
				audio.PlayOneShot( sfxBeetleCollide );
			}
			else
			{
			    Debug.Log ( " Cannot play sfx because something is null. " );
			    Debug.Log ( " audio :: " + audio + " sfx :: " + sfxBeetleCollide );
			}
		}
	}
}
