using UnityEngine;

[RequireComponent (typeof (ResetLazySusan))]
public class LazySusan : MonoBehaviour {

	public Vector3 angularVelocity;
	public float angularDrag;
	
	// Use this for initialization
	void Start () {
		
		// The body is frozen and kinematic, so only the transform rotation below turns it.
		if (rigidbody) {
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			rigidbody.mass = 0.000001f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// angularVelocity is in degrees per frame, not per second, so the speed follows the frame
		// rate.
		transform.Rotate(angularVelocity);
	}
}
