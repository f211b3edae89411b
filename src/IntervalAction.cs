/*
 * Base for timed actions. Elapsed time grows by dt only after Start, and the action completes once
 * it reaches the duration, so a zero duration finishes at once.
 */
using UnityEngine;

public class IntervalAction : Action {
	protected System.TimeSpan _timeToTake;
	protected System.TimeSpan _currentTime;
	public IntervalAction(Transform obj, System.TimeSpan timeToTake) : base(obj) { _timeToTake = timeToTake; }

	protected static System.Type _intervalType = null;
	public override bool Completed { get { return _currentTime >= _timeToTake;  } }

	public override void Update(System.TimeSpan dt, Transform obj) {
		if(_started)
		_currentTime+=dt;
		base.Update(dt,obj);
	}
}
