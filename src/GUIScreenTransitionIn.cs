using UnityEngine;

/// <summary>
/// Base for screens the menu system brings up; subclasses override TransitionIn to reset their own
/// state after activating.
/// </summary>
public class GUIScreenTransitionIn : MonoBehaviour {
	
	// These calls will make transitions simple
	// no more javascript calls (with a string... BOOO!)
	public virtual void TransitionIn() {
		
		// Be sure to activate it
		gameObject.SetActive(true);
	}
}
