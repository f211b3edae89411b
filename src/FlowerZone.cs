/*
 * A trigger zone grabs the acorn on entry: it stores the acorn's parent, reparents the acorn to
 * positionToHoldAcorn and tweens it there with physics off. EjectAcorn gives the acorn back to its
 * stored parent, tweens it to positionToEjectAcorn and turns physics on only after that tween.
 * canSieze blocks grabbing, and willEjectOnNextOpportunity blocks ejecting until the grab tween
 * ends. Both flags are raised again by callbacks queued on this transform.
 */
using UnityEngine;

public class FlowerZone : MonoBehaviour {

	public Transform positionToHoldAcorn;
	public Transform positionToEjectAcorn;
	
	public Transform oldAcornParent;
	
	public bool doesContainAcorn = false;
	
	public float siezeTweenTime = 0.66f;
	public float ejectForce = 5000.0f;
	
	public bool canSieze = true;
	public bool willEjectOnNextOpportunity = true;		// when this is false, the collider does not eject, and is disabled for a small moment.
	
	public string colorName = string.Empty;

	
	private void OnTriggerEnter(Collider pCollider) {
		
		if (GameManager.Instance == null) {
			return;
		}
		
		if (pCollider.transform == GameManager.Instance.Acorn) {
			
			SiezeAcorn();
		}
		
	}
	
	public void SiezeAcorn() {


		if (canSieze == false) {
			Debug.Log(colorName + " cannot sieze the acorn");
			return;
		}
		Debug.Log(colorName + " sieze acorn");


		// Move acorn to sieze position
		canSieze = false;
		// Clearing canSieze stops a repeat entry from grabbing again. Ejection stays blocked until
		// AllowEjectionNow runs siezeTweenTime after the grab.
		willEjectOnNextOpportunity = false;
		
		Transform acorn = GameManager.Instance.Acorn;
		
		// The old parent is kept so EjectAcorn can put the acorn back under it.
		oldAcornParent = acorn.parent;
		
		acorn.parent = positionToHoldAcorn;
		acorn.rigidbody.isKinematic = true;
		
		// Local z is zeroed at once, so the tween toward the hold point only moves x and y.
		acorn.localPosition = new Vector3(acorn.localPosition.x,acorn.localPosition.y,0);
		
		AnimManager.MoveTo( acorn, Vector3.zero, siezeTweenTime, EaseFunctions.Linear, Space.Self );
		AnimManager.WaitFor( transform, siezeTweenTime );
		AnimManager.Callback( transform, new CallBackAction.NotifyDelegate(AllowEjectionNow) );
		
		
		
		doesContainAcorn = true;
		
	}
	
	void AllowEjectionNow() {
		willEjectOnNextOpportunity = true;
	}
	
	public bool EjectAcorn() {
		
		// This returns false when nothing is held or the grab tween has not finished, so the
		// caller can tell whether the acorn left.
		if (doesContainAcorn == false || willEjectOnNextOpportunity == false) {
			return false;
		}

		Debug.Log(colorName + " eject acorn");
		
		Transform acorn = GameManager.Instance.Acorn;
		
		
		acorn.parent = oldAcornParent;
		oldAcornParent = null;
		
		float time = 1.5f;
		AnimManager.MoveTo( acorn, positionToEjectAcorn.position, time, EaseFunctions.QuadEaseOut, Space.World );
		AnimManager.WaitFor( transform, time );
		// The acorn stays kinematic for the whole 1.5 s eject tween. Physics returns only in the
		// queued SetNonKinematicAcorn.
		AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( SetNonKinematicAcorn ) );
		GameManager.Instance.Acorn.GetComponent<Acorn>().TimeUntilTest = time;
		
		
		doesContainAcorn = false;
		
		
		return true;
		
	}
	
	/// <summary>
	/// canSieze drops now and comes back through AllowCanSieze once the queued delay has passed.
	/// </summary>
	public void DisableSiezureForDelay(float delay) {
		canSieze = false;
		AnimManager.WaitFor( transform, delay );
		AnimManager.Callback( transform, new CallBackAction.NotifyDelegate( AllowCanSieze ) );
	}

	public void AllowCanSieze() {
		canSieze = true;
	}

	public void SetNonKinematicAcorn() {
		if (GameManager.Instance) {
			GameManager.Instance.Acorn.rigidbody.isKinematic = false;
		}
	}	
	
}
