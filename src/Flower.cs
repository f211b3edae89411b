using UnityEngine;

public class Flower : MonoBehaviour {

	
	public FlowerZone[] flowerZones;
	
	public Vector3 lastRotation;
	public Vector3 currentRotation;
	
	public bool willAttemptToEjectAcorn = false;
	
	
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Did we rotate this frame?
		if (currentRotation.z < lastRotation.z) {
			willAttemptToEjectAcorn = true;
		}
		
		
		// Try to eject an acorn
		// Will fail if no acorn present
	
	
		if (willAttemptToEjectAcorn) {
		
			bool didEjectFromTop = false;
			bool didAnyoneContainAcorn = false;
		
			foreach (FlowerZone zone in flowerZones) {
				if (zone != null) {
					
					if (didAnyoneContainAcorn == false) {
						// Latches true once any zone has held the acorn.
						didAnyoneContainAcorn = zone.doesContainAcorn;
					}
					
					// Latches true once any zone has ejected the acorn.
					didEjectFromTop |= zone.EjectAcorn();
				}
			}
		
		
			// The acorn was ejected, so other zones cannnot sieze the acorn.
			if (didEjectFromTop) {
				foreach (FlowerZone zone in flowerZones) {
					if (zone != null) {
						
						// Blocks zones briefly so the ejected acorn isn't grabbed straight back.
						zone.DisableSiezureForDelay(0.3f);
					}
				}			
			} else if (didEjectFromTop == false && didAnyoneContainAcorn == false) {
				foreach (FlowerZone zone in flowerZones) {
					if (zone != null) {
						
						zone.AllowCanSieze();
					}
				}							
			}


			willAttemptToEjectAcorn = false;
			
		}

		
		lastRotation = currentRotation;

	}
	
	void LateUpdate() {
		
		currentRotation = transform.localEulerAngles;
		
		
	}
	
	
}
