/*
 * When the visible acorn enters this trigger while still under physics, it is made kinematic and
 * animated into the hole. The acorn is parented to AcornHole and eased to its origin. The swirl
 * child waits briefly, then shrinks and darkens, and GameManager.Instance.ShotHitHole is queued
 * after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flag : MonoBehaviour {

    public Transform HolePosition;
    public Transform AcornHole;

    public void OnTriggerEnter( Collider otherCollider ) {
        Transform otherCollidingTransform = otherCollider.transform;
        if( otherCollidingTransform == GameManager.Instance.Acorn 
            && otherCollidingTransform.rigidbody.isKinematic == false ) {
            if( otherCollidingTransform.GetComponent<Acorn>().GetVisibility() == false ) {
                return;
            }
            otherCollidingTransform.rigidbody.isKinematic = true; // kinematic so we don't have any external forces.
            AnimateIntoHole( otherCollidingTransform );
        }
    }

    public void AnimateIntoHole( Transform acorn ) {
      
        List<Action> holeActionList = new List<Action>();

        Transform swirl = acorn.FindChild("acorn2/Circle_001");

        if( acorn.GetComponent<Acorn>().GetVisibility() == false ) {
            return;
        }

        float time = 0.33f;

        GameObject hole = AcornHole.gameObject;
        hole.transform.parent = this.transform;
        // The hole is moved under this flag to the capsule collider's center, in the flag's local
        // space.
        hole.transform.localPosition = GetComponent<CapsuleCollider>().center;
        hole.name = "AcornHole";

        // Move it to the hole
        acorn.parent = hole.transform;
        hole.animation.Play("HoleSwirl");
        // The acorn moves on its own transform's queue. The swirl's queue runs a 0.06 s wait, then
        // the scale to half size and the fade to black together over the same 0.33 s, then the
        // ShotHitHole callback.
        AnimManager.MoveTo( acorn, Vector3.zero , time, EaseFunctions.ElasticEaseOut, Space.Self );
        AnimManager.WaitFor( swirl, 0.06f );
        ScaleTo scaleSwirl = new ScaleTo( swirl, (swirl.localScale * 0.5f), System.TimeSpan.FromSeconds( time ), EaseFunctions.Linear );
        ColorTo fadeSwirl = new ColorTo( swirl, Color.black, System.TimeSpan.FromSeconds( time ), EaseFunctions.Linear );

        holeActionList.Add( scaleSwirl );
        holeActionList.Add( fadeSwirl );

        MultiAction act = new MultiAction( swirl, holeActionList.ToArray() );
        AnimManager.Instance.AddAction( act );

        AnimManager.Callback( swirl, new CallBackAction.NotifyDelegate( GameManager.Instance.ShotHitHole ) );

    }
	
}
