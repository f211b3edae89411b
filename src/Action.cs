using UnityEngine;

/// <summary>
/// Base of every queued action. The manager calls Start on one frame, then Update followed by a
/// Completed check on each later frame, and Stop once Completed is true.
/// </summary>
public abstract class Action {
    protected bool _started=false;
    protected bool _dead = false;
    protected Transform _transform;
    protected Action(Transform obj) { _transform = obj; }

    /// <summary>
    /// Defaults to true, so an action that overrides neither Completed nor Update finishes on the
    /// first Update after it starts.
    /// </summary>
    protected bool _completed = true;
    public virtual Transform Transform { get { return _transform; } set { _transform = value; } }
    public virtual bool Dead { get { return _dead; } set { _dead = value; } }
    public virtual bool Started { get { return _started; } set { _started = true; } }
    public virtual bool Completed { get { return _completed; } set { _completed = value; } }
    //this function is called from the Action manager to initiate the action
    // NOTE: DO NOT FORGET THIS must be called from all overrides
    public virtual void Start(Transform spr) {
        _started = true;
        _transform = spr;
    }
    //this function is called from the Action manager when the action is Completed
    // NOTE: DO NOT FORGET THIS must be called from all overrides
    public virtual void Stop(Transform obj) { _dead = true; }
    //this function is called from the Action manager, whenever a frame update occurs, to update the action
    // NOTE: DO NOT FORGET THIS must be called from all overrides
    public virtual void Update(System.TimeSpan dt, Transform obj) { }
}
