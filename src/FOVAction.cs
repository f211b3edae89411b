/*
 * Changes a camera's orthographic size linearly from its value at Start to a target over a fixed
 * time; Stop then sets the exact target.
 */
using UnityEngine;

public class FovAction : IntervalAction {
    private float _dest;
    private float _startSize;
    public FovAction(Camera obj, float destination, System.TimeSpan timetoTake)
        : base(obj.transform, timetoTake) {
        _dest = destination;
    }

    public override void Start(Transform obj) {
        _startSize = obj.camera.orthographicSize;
        base.Start(obj);
    }
    public override void Stop(Transform obj) {
        obj.camera.orthographicSize = _dest;
        base.Stop(obj);
    }

    public override void Update(System.TimeSpan dt, Transform spr) {
        // Clamps the elapsed fraction. For example, going from 5 to 10, halfway through gives 7.5.
        float percent = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
        percent = Mathf.Clamp(percent, 0.0f, 1.0f);
        spr.camera.orthographicSize = _startSize + (_dest - _startSize) * percent;
        base.Update(dt, spr);

    }
}
