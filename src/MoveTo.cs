/*
 * Interval action that moves a transform to a fixed destination over its duration, in local or
 * world space (world by default), with eased progress.
 */
using System;
using UnityEngine;

public class MoveTo : IntervalAction
{
    Vector3 _dest;
	Vector3 _startPosition;
	Vector3 _direction;
	private Space _space;
	private EaseFunctions.EaseDelegate _easeFunction;

	public MoveTo(Transform obj, Vector3 destination, TimeSpan timetoTake, EaseFunctions.EaseDelegate easeFunction, Space space = UnityEngine.Space.World)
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
			_startPosition = obj.localPosition;
		}
		else
		{
			_startPosition = obj.position;
		}
		// The full displacement is taken at Start, so the move begins from wherever the object is
		// at that moment.
		_direction = _dest - _startPosition;
        base.Start(obj);


    }

    public override void Stop(Transform obj)
    {
		if (_space == UnityEngine.Space.Self)
		{
			obj.localPosition = _dest;
		}
		else
		{
			obj.position = _dest;
		}
		base.Stop(obj);
	}

    public override void Update(TimeSpan dt, Transform spr)
	{
		// Durations of zero or less skip interpolation; Stop still places the object at the
		// destination.
		if (_timeToTake.TotalMilliseconds > 0) {
			float pct = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
			pct = Mathf.Clamp (pct, 0.0f, 1.0f);
			pct = (float)_easeFunction (pct, 0, 1, 1);
			if (_space == UnityEngine.Space.Self) {
				// For example start (0,0,0), destination (4,0,0) and eased progress 0.25 give
				// (1,0,0).
				spr.localPosition = _startPosition + (_direction * pct);
			} else {
				spr.position = _startPosition + (_direction * pct);
			}
		}

        base.Update(dt, spr);
    }
}
