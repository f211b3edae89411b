/*
 * Activates the help screen and, when a scroller is set, returns it to its first page.
 */
using UnityEngine;

public class GUIScreenTransitionInHelpScreen : GUIScreenTransitionIn {
	
	public SidewaysScroller scroller;
	
	public override void TransitionIn() {
		gameObject.SetActive(true);
		
		if (scroller) {
			scroller.ToFirstPage();
		}
	}
}
