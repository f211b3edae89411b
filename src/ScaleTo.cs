/*
 * Interval action that changes a transform's local scale to a fixed value over its duration with
 * eased progress.
 */
using System;
using UnityEngine;

public class ScaleTo : IntervalAction
{
    Vector3 _dest;
	Vector3 _startScale;
	private EaseFunctions.EaseDelegate _easeFunction;
	
	public ScaleTo(Transform obj, Vector3 destination, TimeSpan timetoTake, EaseFunctions.EaseDelegate easeFunction)
		: base(obj, timetoTake)
    {
        _dest = destination;
	    _easeFunction = easeFunction;
    }

	public override void Start(Transform obj)
	{
		// With a null transform the start scale is not captured and stays at zero.
		if (obj != null) {
            _startScale = obj.localScale;
		}

        base.Start(obj);
	}

    public override void Stop(Transform obj)
    {
        if (obj != null)
            obj.localScale = _dest;

        base.Stop(obj);
    }

    public override void Update(TimeSpan dt, Transform spr)
	{
		// Durations of zero or less, or a null transform, skip interpolation; Stop still applies
		// the final scale when the transform exists.
		if (_timeToTake.TotalMilliseconds > 0 && spr != null) {
			float pct = (float)(_currentTime.TotalMilliseconds / _timeToTake.TotalMilliseconds);
			pct = Mathf.Clamp (pct, 0.0f, 1.0f);
			pct = (float)_easeFunction (pct, 0, 1, 1);
						
				// For example from (1,1,1) to (3,3,3) at eased progress 0.5 gives (2,2,2).
				spr.localScale = Vector3.Lerp (_startScale, _dest, pct);
			
		}

        base.Update(dt, spr);
    }
}
