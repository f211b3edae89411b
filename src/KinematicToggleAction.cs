/*
 * Action that sets a rigidbody's isKinematic flag to the state given at construction.
 */
using System;
using UnityEngine;


public class KinematicToggleAction : Action
{
    private Rigidbody Body;
    private bool State;

    public KinematicToggleAction(Rigidbody rigid, bool state)
        : base(rigid.transform)
    {
        Body = rigid;
        State = state;
    }

    public override void Start(Transform spr)
    {
        base.Start(spr);
    }

    public override void Stop(Transform obj)
    {
        // Start does nothing beyond the base, so the body keeps its old flag until Stop.
        Body.isKinematic = State;
        base.Stop(obj);
    }
}
