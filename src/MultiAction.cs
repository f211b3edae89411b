/*
 * Runs a group of actions side by side as one queue entry. Start starts every child on the group's
 * transform. Update steps each child that is neither completed nor dead and stops it as soon as it
 * completes. The group completes once it has started and every started child has completed, and
 * Stop then stops any child still unfinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiAction : Action {
    private List<Action> _actions = new List<Action>();
    public MultiAction(Transform obj, Action[] actions) : base(obj) {
        for (int i = 0; i < actions.Length; i++) {
            Action a = actions[i];
            _actions.Add(a);
        }
    }
    protected static System.Type _multiType = null;
    public override bool Completed {
        get {
            // Before Start the group reports unfinished, unlike the inherited default of true.
            if (!Started) return false;
            for (int i = 0; i < _actions.Count; i++) {
                Action Act = _actions[i];
                if (Act.Started) {
                    if (!Act.Completed)
                        return false;
                }
            }
            return true;
        }
    }

    public override bool Started {
        get {
            return base.Started;
        }
        set {
            base.Started = value;
        }
    }

    public override bool Dead {
        get { return base.Dead; }
        // Setting Dead passes the value to every child and clears the group's started flag.
        set { base.Dead=value;
        for (int i = 0; i < _actions.Count; i++) {
            _actions[i].Dead = value;
        }
        _started = false;
        }
    }
    public override void Start(Transform obj) {
        for (int i = 0; i < _actions.Count; i++) {
            Action a = _actions[i];
            // Each child's Start replaces its stored transform with obj, so the children act on
            // the group's transform.
            a.Start(obj);
        }
        base.Start(obj);
    }

    public override void Stop(Transform obj) {
        for (int i = 0; i < _actions.Count; i++) {
            Action a = _actions[i];
            if (!a.Completed) //already stopped
                a.Stop(obj);
        }
        base.Stop(obj);
    }
    public override void Update(System.TimeSpan dt, Transform spr) {
        for (int i = 0; i < _actions.Count; i++) {
            Action a = _actions[i];
            if (a.Completed) continue;
            if (a.Dead) continue;
            a.Update(dt, spr);
            if (a.Completed) {
                a.Stop(spr);
            }
        }
        base.Update(dt, spr);
    }

}
