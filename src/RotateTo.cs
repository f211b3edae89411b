/*
 * Interval action that turns a transform to a fixed rotation over its duration, in local or world
 * space, with spherical interpolation and eased progress.
 */
using System;
using UnityEngine;


public class RotateTo : IntervalAction
{
	Quaternion _dest;
	Quaternion _startRotation;
	private Space _space;
	private EaseFunctions.EaseDelegate _easeFunction;

	public RotateTo(Transform obj, Quaternion destination, TimeSpan timetoTake, EaseFunctions.EaseDelegate easeFunction, Space space)
        : base(obj, timetoTake)
    {
		_space = space;
        _dest = destination;
	    _easeFunction = easeFunction;
    }

    public override void Start(Transform obj)
    {
        if (_space == UnityEngine.Space.Self)
        {
            // The start rotation is taken at Start, so the turn begins from the orientation the
            // object has at that moment.
            _startRotation = obj.localRotation;
        }
        else
        {
            _startRotation = obj.rotation;
        }

        base.Start(obj);
    }

    public override void Stop(Transform obj)
    {
        if (_space == UnityEngine.Space.Self)
        {
            // Stop sets the exact target rotation, whatever the last eased value was.
            obj.localRotation = _dest;
        }
        else
        {
            obj.rotation = _dest;
        }
        base.Stop(obj);
    }

    public override void Update(TimeSpan dt, Transform spr)
	{
		// Progress is elapsed over total time, clamped to 0..1, then eased; e.g. 300 ms into a
		// 1200 ms turn gives 0.25 before easing.
		float pct = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
		pct = Mathf.Clamp(pct, 0.0f, 1.0f);
		pct = (float)_easeFunction(pct, 0, 1, 1); 
		
        if (_space == UnityEngine.Space.Self)
        {
            // Slerp follows the shortest arc, so with a linear ease the angular speed stays
            // constant.
            spr.localRotation = Quaternion.Slerp(_startRotation, _dest, pct);
        }
        else
        {
            spr.rotation = Quaternion.Slerp(_startRotation, _dest, pct);
        }

        base.Update(dt, spr);
    }
}
