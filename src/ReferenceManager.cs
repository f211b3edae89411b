/*
 * Gives access to prefab references by searching for the object at the path
 * Managers/ReferenceManager on every access, and returns null when that object is absent.
 */
using UnityEngine;

public class ReferenceManager : MonoBehaviour {

	public Transform AcornBurstPrefab;

	public Transform AcornBurstScorecardPrefab;

	public static ReferenceManager Instance {
		get {
			GameObject b = GameObject.Find("Managers/ReferenceManager");
			if (b == null) {
				return null;
			}
			return b.GetComponent<ReferenceManager>();
		}
	}
}
