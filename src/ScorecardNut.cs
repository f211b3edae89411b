/*
 * Pops a scorecard nut in after a delay. TweenIn shrinks it to zero scale and queues ScaleUp,
 * which springs it back to the scale saved in Awake. ScaleUp also plays its particles and sound
 * and spawns a half-size acorn burst on the GUI layer, which AnimManager kills after 10 s.
 * MakeInvisible hides the nut and stops its particles.
 */
using UnityEngine;

public class ScorecardNut : MonoBehaviour {

	private Vector3 originalScale;
	
	public void Awake() {
		originalScale = transform.localScale;
	}

	public void TweenIn(float delay) {
		transform.localScale = new Vector3(0, 0, 1);
		gameObject.SetActive(true);
		
		AnimManager.WaitFor(transform, delay);
		AnimManager.Callback(transform, ScaleUp);
	}
	
	public void ScaleUp() {
		AnimManager.ScaleTo(transform, originalScale, 0.66f, EaseFunctions.ElasticEaseOut);
		transform.FindChild("Particle System").particleSystem.Play();
		SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxScorePopin);
		
		Transform acornBurstPrefab = ReferenceManager.Instance.AcornBurstScorecardPrefab;
		
		Transform burst = Instantiate(acornBurstPrefab, transform.position, Quaternion.identity) as Transform;
		burst.position = new Vector3(burst.position.x, burst.position.y, burst.position.z - 100);
		burst.gameObject.layer = LayerMask.NameToLayer("GUI");
		
		burst.localScale = Vector3.one * 0.5f;
		
		AnimManager.WaitFor(burst, 10.0f);
		AnimManager.Kill(burst);
	}
	
	public void MakeInvisible() {
		gameObject.SetActive(false);
		transform.FindChild("Particle System").particleSystem.Stop();
	}
}
