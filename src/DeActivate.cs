/*
 * Action that switches its object's game object off as soon as it starts, before the base Start
 * runs.
 */
using System;
using UnityEngine;

public class DeActivate : Action
{
    public DeActivate(Transform spr)
        : base(spr)
    {
    }

    public override void Start(Transform spr)
    {
        spr.gameObject.SetActive(false);
        base.Start(spr);
    }

    public override void Stop(Transform obj)
    {
        base.Stop(obj);
    }
}
