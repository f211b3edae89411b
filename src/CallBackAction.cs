/*
 * Runs a user callback when the action stops. The inherited Completed is true, so the manager
 * stops it on the first Update after Start.
 */
using UnityEngine;

public class CallBackAction : Action {
    //this action simply calls a user defined callback
    public delegate void NotifyDelegate();
    private NotifyDelegate _delegate;
    public CallBackAction(Transform spr, NotifyDelegate callback) : base(spr) { _delegate = callback; }


    protected static System.Type _callbackType = null;
    public override void Start(Transform spr) {
        base.Start(spr);
    }
    public override void Stop(Transform obj) {
        _delegate();
        base.Stop(obj);
    }
}
