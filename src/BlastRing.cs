/*
 * ShowBlast rewinds and plays the attached animation and shows the mesh; HideBlast rewinds, stops
 * and hides it.
 */
using UnityEngine;

public class BlastRing : MonoBehaviour {

	public BlastRing () {}

	public void ShowBlast () {
		animation.Rewind();
		animation.Play();
		GetComponent<MeshRenderer>().enabled = true;
	}

	public void HideBlast () {
		animation.Rewind();
		animation.Stop();
		GetComponent<MeshRenderer>().enabled = false;
	}
}
