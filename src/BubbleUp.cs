/*
 * Floats a transform up by a set distance over a fixed time while swaying it sideways on a sine
 * wave. It works in local space from the x and y captured in Start, and keeps z as it is each
 * frame.
 */
using UnityEngine;

public class BubbleUp : IntervalAction {
    private Vector3 _startPosition;
    private float originalX;
    private float originalY;
    private float magnitude;
    private float distanceToMove;
    private float smoothing;
    public BubbleUp(Transform obj, float smoothingVal, float oscillationDistance, float distance, System.TimeSpan timetoTake)
        : base(obj, timetoTake) {
        magnitude = oscillationDistance;
		distanceToMove = distance;
        smoothing = smoothingVal;
        }

    public override void Start(Transform obj) {
        originalX = obj.localPosition.x;
        originalY = obj.localPosition.y;

        base.Start(obj);
    }
    public override void Stop(Transform obj) {
        base.Stop(obj);
    }

    public override void Update(System.TimeSpan dt, Transform spr) {

        if (_timeToTake.TotalMilliseconds > 0) {
			// The sway phase is elapsed milliseconds divided by smoothing, so a larger smoothing
			// slows the sway.
			float sin = magnitude * Mathf.Sin((float)_currentTime.TotalMilliseconds / smoothing);
			float end = originalY + distanceToMove;
			float percent = (float)_currentTime.TotalMilliseconds / (float)_timeToTake.TotalMilliseconds;
			Debug.Log("PERCENT " + percent);
			percent = Mathf.Clamp(percent, 0.0f, 1.0f);
			// Rises linearly with the elapsed fraction: distance 2 over 1000 ms gives originalY +
			// 1 at 500 ms. Stop does not set a final position, so the last frame's position stays.
			float currentY = originalY + (end - originalY) * percent;
			spr.localPosition = new Vector3(originalX + sin, currentY, spr.localPosition.z);
			
        }
        base.Update(dt, spr);

    }
}
