/*
 * Action that switches its object's game object on when started, then runs the base Start.
 */
using System;
using UnityEngine;

public class Activate : Action
{
    public Activate(Transform spr)
        : base(spr)
    {
    }

    public override void Start(Transform spr)
    {
        spr.gameObject.SetActive(true);
        base.Start(spr);
    }

    public override void Stop(Transform obj)
    {
        base.Stop(obj);
    }
}
