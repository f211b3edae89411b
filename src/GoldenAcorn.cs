/*
 * When the acorn enters this trigger, this plays the collect sound, spawns a burst effect that is
 * killed after 3 s, increments GameManager.Instance.goldenAcornsCollected and destroys the pickup.
 */
using UnityEngine;

public class GoldenAcorn : MonoBehaviour {

	public GoldenAcorn () {}

	public void OnTriggerEnter (Collider otherCollider) {
		if (GameManager.Instance == null) {
			return;
		}

		if (otherCollider.transform == GameManager.Instance.Acorn) {
            // Play sfx
            SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxGoldenAcornCollect);

            // Generate effects
            Transform acornBurstPrefab = ReferenceManager.Instance.AcornBurstPrefab;
            Transform effect = Instantiate(acornBurstPrefab, transform.position, Quaternion.identity) as Transform;
            AnimManager.WaitFor(effect, 3f);
            AnimManager.Kill(effect);

			GameManager.Instance.goldenAcornsCollected++;
			Destroy(gameObject);
		}
	}
}
