/*
 * While the acorn is in this trigger and not kinematic, extraForce, converted from local to world
 * direction, is added to its velocity each physics step, scaled by Time.deltaTime.
 */
using UnityEngine;

public class HillRegion : MonoBehaviour {

	
	public Vector3 extraForce;
	
	public void OnTriggerEnter(Collider otherCollider) {
		Debug.Log("Entering Hill Zone");
		
	}
	
	public void OnTriggerStay(Collider otherCollider) {
		
		if ( GameManager.Instance != null && GameManager.Instance.Acorn == otherCollider.transform) {
			Rigidbody acornBody = otherCollider.transform.rigidbody;
			if (acornBody.isKinematic == false) {
				Vector3 direction = transform.TransformDirection(extraForce);
				
				
				
				
				
				acornBody.velocity += direction * Time.deltaTime;

			}
		}
		
	}
	
}
