/*
 * Moves a transform for a fixed duration by simple Euler integration: each frame it moves by
 * velocity times dt, then adds acceleration times dt to the velocity.
 */
using UnityEngine;

public class BallisticsAction : IntervalAction {
    private Vector3 Velocity;
    private Vector3 Acceleration;
    private Space CoordinateFrame;

    public BallisticsAction(Transform obj, Vector3 startVelocity,Vector3 acceleration, System.TimeSpan timetoTake, Space space)
        : base(obj, timetoTake) {
        Velocity = startVelocity;
        Acceleration = acceleration;
        CoordinateFrame = space;
    }
    public override void Update(System.TimeSpan dt, Transform spr) {
        if (_timeToTake.TotalMilliseconds > 0) {
           if (CoordinateFrame == Space.Self) {
                spr.localPosition += Velocity*(float)dt.TotalSeconds;
            }
           else {
                spr.position += Velocity*(float)dt.TotalSeconds;
            }
            // Velocity changes after the move. For example, velocity 10 up, acceleration 10 down
            // and dt 0.1 move 1 unit and leave velocity 9.
            Velocity += Acceleration*(float)dt.TotalSeconds;
        }
        base.Update(dt, spr);

    }
}
