/*
 * A gate toggles on a timer. Update counts TimeUntilChange down and, when it passes below zero,
 * reloads it from TimeForChange and plays the open or close animation. isOpen and the collider are
 * updated when that animation completes.
 */
using UnityEngine;

public class Gate : MonoBehaviour
{
	public PackedSprite PackedGate;
	public float TimeUntilChange;
	public float TimeForChange;

	// Sfx
	public AudioClip sfxGateOpen;
	public AudioClip sfxGateClose;
	
	public bool isOpen;

	// Use this for initialization
	void Start ()
	{
		isOpen = false;
		PackedGate = GetComponent<PackedSprite>();
		PackedGate.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimationCompleted));
	}

	public void AnimationCompleted( SpriteBase sprite )
	{
		// The flag flips on every completion, and the collider is on only while the gate is
		// closed.
		isOpen = !isOpen;
		transform.collider.enabled = !isOpen;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// If TimeForChange is zero or less, the gate changes once and then stops.
		if (TimeUntilChange > 0)
		{
			TimeUntilChange -= Time.deltaTime;
			if (TimeUntilChange < 0)
			{
				TimeUntilChange = TimeForChange;
				if (isOpen)
				{
					PackedGate.PlayAnim("GateClose");
					// Closing turns the collider on at once, before the close animation ends.
					transform.collider.enabled = true;
					if (sfxGateClose && audio) {
						audio.PlayOneShot(sfxGateClose);
					}
				}
				else
				{
					PackedGate.PlayAnim("GateOpen");
					if (sfxGateOpen && audio) {
						audio.PlayOneShot(sfxGateOpen);
					}
				}
			}
		}	
	}
}
