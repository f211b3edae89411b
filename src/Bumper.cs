using UnityEngine;

public class Bumper : MonoBehaviour {

	public float bounce = 1.2f;
	

	/*
	 * Called when we collide with the acorn
	 */
	private void OnCollisionExit(Collision pCollision) {
		
		if (GameManager.Instance == null) {
			Debug.LogWarning("GameManager Instance does not exist.");
			return;
		}
		
		if (pCollision.transform == GameManager.Instance.Acorn) {
			
			// Trigger bump anim
			GetComponent<PackedSprite>().PlayAnim("Collision");
			
			// boost the acorn
			Vector3 velocity = pCollision.transform.rigidbody.velocity;
			velocity.x *= bounce;
			// z is left alone, so the boost stays in the play plane.
			velocity.y *= bounce;
			pCollision.transform.rigidbody.velocity = velocity;
			
		}

		
	}
}
