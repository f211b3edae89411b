/*
 * Teleports the acorn. On trigger entry the acorn is made kinematic and slid to the portal centre.
 * Its visual child is then shrunk and darkened, hidden for 1.5 s and shown again, all queued on
 * AnimManager. The last callback, ExitHole, restores the visual, moves the acorn to exitPoint and
 * launches it. exitingAcorn carries the acorn from the first step to the second.
 */
using UnityEngine;
using System.Collections.Generic;

public class Portal : MonoBehaviour {
	
	public Transform exitPoint;
	public Transform exitingAcorn;
	public float ExitStrength;
	
	public void OnTriggerEnter(Collider otherCollider)
	{
		Transform otherTransform = otherCollider.transform;
		
		// The isKinematic check stops an acorn that is already in transit from being caught again.
		if(otherTransform == GameManager.Instance.Acorn && !otherTransform.rigidbody.isKinematic)
		{
			otherTransform.rigidbody.isKinematic = true;
			AnimateIntoHole(otherTransform);
		}
	}
	
	public void AnimateIntoHole(Transform acorn)
    {
		this.exitingAcorn = acorn;

        List<Action> acts = new List<Action>();
        Transform textureAcorn = acorn.FindChild("acorn2/Circle_001");
		
        // The acorn keeps its own z, so only x and y change.
        AnimManager.MoveTo(acorn, new Vector3(transform.position.x, transform.position.y, acorn.position.z), 0.25f, EaseFunctions.Linear, Space.World); // Visibly transport the acorn
        
        AnimManager.WaitFor(textureAcorn, 0.3f);
        
        // This 0.75 scale is undone in ExitHole by multiplying by 4/3, since 0.75 × 4/3 = 1.
        Vector3 scaleTo = textureAcorn.localScale*0.75f;
		ScaleTo shrink = new ScaleTo(textureAcorn, scaleTo, System.TimeSpan.FromSeconds(0.2f), EaseFunctions.Linear);
        ColorTo darken = new ColorTo(textureAcorn, Color.black, System.TimeSpan.FromSeconds(0.2f), EaseFunctions.Linear);
		
        acts.Add(shrink);
        acts.Add(darken);

        MultiAction shrinkAndDarken = new MultiAction(textureAcorn, acts.ToArray());
		AnimManager.Instance.AddAction(shrinkAndDarken);
		
        AnimManager.DeActivate(textureAcorn);
        AnimManager.WaitFor(textureAcorn, 1.5f);
        AnimManager.Activate(textureAcorn);
		
        AnimManager.Callback(textureAcorn, ExitHole);
        SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxPortalIn);
    }

    public void ExitHole()
    {
    	Transform textureAcorn = exitingAcorn.FindChild("acorn2/Circle_001");
		textureAcorn.localScale = textureAcorn.localScale*(1.0f+1.0f/3.0f);
		// This undoes the tint to black applied when entering.
		textureAcorn.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_Color", Color.white);
        exitingAcorn.position = new Vector3(exitPoint.position.x, exitPoint.position.y, exitingAcorn.position.z); // Visibly transport the acorn
        
        // The launch direction is the exit point's local up in world space, scaled by
        // ExitStrength.
        Vector3 exitVector = exitPoint.TransformDirection(Vector3.up) * ExitStrength;
        
        // Physics is turned back on before the velocity is set, so the launch takes effect.
        exitingAcorn.rigidbody.isKinematic = false;
        exitingAcorn.rigidbody.velocity = exitVector;
        SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxPortalOut);
    }
}
