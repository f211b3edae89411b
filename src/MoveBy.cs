/*
 * Interval action that moves a transform by a fixed offset over its duration, in local or world
 * space, with eased progress.
 */
using System;
using UnityEngine;

public class MoveBy : IntervalAction
{
    Vector3 _dest;
    Vector3 _startPosition;
   
	private Space _space;
	private EaseFunctions.EaseDelegate _easeFunction;

	public MoveBy(Transform obj, Vector3 amount, TimeSpan timetoTake, EaseFunctions.EaseDelegate easeFunction, Space space)
		: base(obj, timetoTake)
    {
		_space = space;

        // _dest holds the offset until Start turns it into an absolute target.
        _dest = amount;
	    _easeFunction = easeFunction;
    }

    protected static Type _moveType = null;

    public override void Start(Transform obj)
    {
        if (_space == UnityEngine.Space.Self)
        {
            _startPosition = obj.localPosition;
            // For example an offset of (0,2,0) from a start at (1,1,0) gives a target of (1,3,0).
            _dest = _startPosition + _dest;
        }
        else
        {
            _startPosition = obj.position;
            _dest = _startPosition + _dest;
        }

        base.Start(obj);
    }

 
	public override void Stop(Transform obj)
	{
		if (_space == UnityEngine.Space.Self)
		{
			// Stop places the object exactly on the target, whatever the last eased value was.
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
		// A zero duration skips interpolation and leaves the move to Stop.
		if (_timeToTake.TotalMilliseconds != 0) {
			float pct = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
			pct = Mathf.Clamp (pct, 0.0f, 1.0f);
			// Progress is elapsed over total time, clamped to 0..1, then eased; e.g. 500 ms into a
			// 2000 ms move gives 0.25 before easing.
			pct = (float)_easeFunction (pct, 0, 1, 1);


			if (_space == UnityEngine.Space.Self) {
				spr.localPosition = Vector3.Lerp (_startPosition, _dest, pct);
			} else {
				spr.position = Vector3.Lerp (_startPosition, _dest, pct);
			}
		}

	        base.Update(dt, spr);
    }
}
