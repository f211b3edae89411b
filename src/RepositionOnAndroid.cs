/*
 * At startup, anchors this object's screen placement to the screen center, sets its vertical
 * screen position to half the screen height (integer division, so 1081 gives 540), reapplies the
 * placement, and then activates every listed object.
 */
using UnityEngine;

public class RepositionOnAndroid : MonoBehaviour {

	public GameObject[] cubes;

	// Use this for initialization
	void Start () {
		EZScreenPlacement placement = this.GetComponent<EZScreenPlacement>();
		placement.relativeTo.horizontal = EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER;
		placement.relativeTo.vertical = EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER;
		placement.screenPos.y = Screen.height / 2;
		placement.PositionOnScreen();

		foreach (GameObject g in cubes) {
			g.SetActive( true );
		}
	}

}
