using UnityEngine;

public class ScaleIPhone : MonoBehaviour {

	public EZScreenPlacement[] placements;

	// Use this for initialization
	void Start () {
		// Target aspect is width/height = 2:3; screens as wide or wider are left as they are.
		float targetAspect = (2.0f / 3.0f);
		
		float screenAspect = (float)Screen.width / Screen.height;
		
		if (screenAspect > targetAspect) {
			return;
		}
		
		// Example: 9:16 = 0.5625 against 0.667 gives a factor of about 0.84.
		float notQuiteAPercentage = screenAspect / targetAspect; // Only by coincidence is it a percentage
		
		// Scale the main object
		Vector3 newScale = transform.localScale;
		newScale.x *= notQuiteAPercentage;
		newScale.y *= notQuiteAPercentage;
		transform.localScale = newScale;
		
		// Scale accordingly
		foreach (EZScreenPlacement ezsp in placements) {		
			newScale = ezsp.screenPos;
			// Only the y screen position is scaled; x is left alone.
			newScale.y *= notQuiteAPercentage;
			ezsp.screenPos = newScale;
			
			ezsp.UpdateCamera();
		}

	}
}
