/*
 * Sets the shared AnimManager Paused flag, which is not kept per piece, and mirrors it in
 * isPaused.
 */
using UnityEngine;

public class Pausable : MonoBehaviour {
	public bool isPaused = false;
	
	public void PausePiece() {
		AnimManager.Instance.Paused = true;
		isPaused = true;
	}
	
	public void ResumePiece() {
		AnimManager.Instance.Paused = false;
		isPaused = false;
	}
}
