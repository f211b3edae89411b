/*
 * Controls the golf-ball acorn. Once it slows to minSpeed it is stopped and a settle timer counts
 * down, after which GameManager is told a new shot can be taken. Its z position is kept within
 * -100 to 100, and an optional splash object is moved along with it.
 */
using UnityEngine;

public class Acorn : MonoBehaviour {
	
	public float minSpeed;
	
	public bool BallIsShot = false;
	public float TimeUntilTest;
	public bool willElapseTimeToTest = true;
	public bool willCallReadyForNewShot = true;
	
	public Transform waterSplash;
	
	public Transform textureWearer;
	
	public void SetVisibility(bool pValue) {

		MeshRenderer mr = GetComponent<MeshRenderer>();
		if (mr != null) {
			mr.enabled = pValue;
		}
		
		if (textureWearer) {
			textureWearer.GetComponent<MeshRenderer>().renderer.enabled = pValue;
		}
	}
	
	public bool GetVisibility() {
		if (textureWearer) {
			return textureWearer.GetComponent<MeshRenderer>().renderer.enabled;
		}
		
		return GetComponent<MeshRenderer>().renderer.enabled;
	}
	
	// Update is called once per frame
	void Update () {
		float speed = rigidbody.velocity.magnitude;
		
		// Only a non-kinematic acorn at or below minSpeed is stopped; TimeUntilTest counts down on
		// each such frame and is not reset here.
		if (speed <= minSpeed && !rigidbody.isKinematic) {
			rigidbody.velocity = Vector3.zero;
			TimeUntilTest -= Time.deltaTime;
			
			// Clearing BallIsShot makes this fire only once per shot, even though the timer stays
			// at or below zero.
			if (BallIsShot == true && TimeUntilTest <= 0 && willElapseTimeToTest) {
				
				if (willCallReadyForNewShot) {
					GameManager.Instance.ReadyForNewShot();
				}
				BallIsShot = false;
			}
		}
		
		//Clamp the z axis, so it doesn't run into the camera:	
		if(gameObject.transform.position.z > 100) {
			Vector3 c = gameObject.transform.position;
			c.z = 100;
			gameObject.transform.position = c;
		} else if(gameObject.transform.position.z < -100) {
			Vector3 c = gameObject.transform.position;
			c.z = -100;
			gameObject.transform.position = c;
		}
		
		//NOTE: It'd be better to add splash to the ball's transform
		if (waterSplash) {
			waterSplash.localPosition = transform.localPosition;
		}
	}
	
	// HACK!
	void LateUpdate() {
		// LateUpdate runs after all Update calls, so the splash matches the acorn's final position
		// for the frame.
		if (waterSplash) {
			waterSplash.localPosition = transform.localPosition;
		}
	}
}
