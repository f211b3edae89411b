/*
 * Moves a transform from where it is at Start toward a fixed destination under constant
 * acceleration from rest, in world or local space. The distance covered is 0.5·a·t², and the
 * action finishes once that reaches the start-to-end distance; Stop then sets the exact end.
 */
using UnityEngine;

public class AccelerateTo : Action {
    private Vector3 _startPos;
    private Vector3 _endPos;
    private float _acceleration;
    private Space _space;
    private System.TimeSpan _travelTime;
    private float _totalDist;
    private float _currentDist;
    public AccelerateTo(Transform trans, Vector3 destination, float acceleration, Space space = Space.World)
        : base(trans) {
        _endPos = destination;
        _acceleration = acceleration;
        _space = space;
    }

    public override bool Completed { 
        get {
                // A zero-length move, where start equals destination, counts as completed before
                // any motion.
                return _currentDist>=_totalDist;
        }
    }

    public override void Start(Transform obj) {
         _startPos= _space == Space.Self ? obj.localPosition : obj.transform.position;
         _totalDist = Vector3.Distance(_startPos, _endPos);
         base.Start(obj);
    }

    public override void Stop(Transform obj) {
        if (_space == Space.Self) {
            obj.localPosition = _endPos;
        } else {
            obj.position = _endPos;
        }
        base.Stop(obj);
    }

    public override void Update(System.TimeSpan dt, Transform trans) {
        if (_travelTime.TotalSeconds != 0) {
            // Uses the time accumulated before this frame, so the first Update only records dt.
            // For example, acceleration 2 after 3 s gives 9 units.
            _currentDist = 0.5f * _acceleration * Mathf.Pow((float)_travelTime.TotalSeconds, 2);
            float percent = Mathf.Clamp01(_currentDist / _totalDist);
            if (_space == Space.Self) {
                trans.localPosition = Vector3.Lerp( _startPos, _endPos, percent);
            } else {
                trans.position = Vector3.Lerp(_startPos, _endPos, percent);
            }
        }
        _travelTime += dt;
        base.Update(dt, trans);
    }
}
