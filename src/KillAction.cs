/*
 * Action that destroys its object's game object immediately when stopped, then runs the base Stop.
 */
using System;
using UnityEngine;

public class KillAction : Action
{
    public KillAction(Transform spr)
        : base(spr)
    {
    }

    public override void Stop(Transform obj)
    {
        UnityEngine.GameObject.DestroyImmediate(obj.gameObject);
        base.Stop(obj);
    }
}
