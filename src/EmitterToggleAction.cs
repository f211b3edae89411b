/*
 * Action that sets a particle emitter's emit flag to the state given at construction.
 */
using System;
using UnityEngine;

public class EmitterToggleAction : Action
{
    private ParticleEmitter Emitter;
    private bool State;

    public EmitterToggleAction(ParticleEmitter emitter, bool state)
        : base(emitter.transform)
    {
        Emitter = emitter;
        State = state;
    }

    public override void Start(Transform spr)
    {
        base.Start(spr);
    }

    public override void Stop(Transform obj)
    {
        // The flag changes when the action stops, not when it starts.
        Emitter.emit = State;
        base.Stop(obj);
    }
}
