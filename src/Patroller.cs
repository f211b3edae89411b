/*
 * Moves an object along a patrol path, either continuously along a RageSpline or from waypoint to
 * waypoint through AnimManager moves. With a spline, Update samples it each frame from elapsed
 * time, offsets the point by the spline's position, keeps the object's own z, and can turn the
 * object to face its motion. Without one, MoveToNextSegment picks the next waypoint, starts a
 * linear move to it lasting timePerSegment, and registers itself as the callback so each finished
 * move leads to the next. An optional sine speed variance makes the spline patrol time swing
 * around its base value.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PatrollerResetBehaviour))]
public class Patroller : MonoBehaviour
{
    public List<Transform> wayPoints = new List<Transform>();
    /// <summary>
    /// Seconds each waypoint move takes, passed to AnimManager.MoveTo.
    /// </summary>
    public float timePerSegment = 0.0f;
    private int currentSegment = 0;
    /// <summary>
    /// Ping-pong step, +1 or -1, flipped at either end of the list.
    /// </summary>
    private int dir = 1;
    public bool pingPong = false;

    /// <summary>
    /// When set, Update drives movement along it and waypoints are ignored.
    /// </summary>
    public RageSpline patrolSpline;
    /// <summary>
    /// Elapsed spline time, wrapped by the base patrol time after each frame.
    /// </summary>
    public float currentTime;
    public float splinePatrolTime;
    /// <summary>
    /// Patrol time as set before any variance, the centre of the oscillation.
    /// </summary>
    private float basePatrolTime;

    public float speedVariance;
    /// <summary>
    /// Phase in radians, advanced one radian per second and wrapped to 0..2π.
    /// </summary>
    public float period;
    public float sin;
    public bool willRotateToFaceDirectionOfMovement = true;

    Vector3 oldPos;

    // Use this for initialization
    void Start()
    {
        // Captured before Update first changes splinePatrolTime, so the variance swings around the
        // inspector value.
        basePatrolTime = splinePatrolTime;
        // Starts the waypoint chain; it does nothing when a spline is set or the list is empty.
        MoveToNextSegment();
    }

    public void Update()
    {
        period += 1.0f * Time.deltaTime;
        period %= 2.0f * Mathf.PI;

        if (speedVariance != 0)
        {
            sin = Mathf.Sin(period);
            // For example base 10 and variance 2 give a patrol time between 8 and 12 s; a longer
            // time slows the traversal.
            splinePatrolTime = basePatrolTime + (speedVariance * sin);
        }

        if (patrolSpline != null)
        {
            currentTime += Time.deltaTime;
            // The parameter is elapsed time over the current patrol time; e.g. 3 s into a 10 s
            // patrol samples the spline at 0.3.
            Vector3 splinePoint = patrolSpline.spline.GetPoint(currentTime / splinePatrolTime);
            oldPos = transform.position;

            Vector3 newPos = new Vector3(splinePoint.x + patrolSpline.transform.position.x, splinePoint.y + patrolSpline.transform.position.y, transform.position.z);
            float rotation = 0.0f;

            // These are just this frame's displacement, used only to pick the facing angle.
            float velocityX = newPos.x - oldPos.x;
            float velocityY = newPos.y - oldPos.y;

            // The angle points the object's local -y axis along the motion: down gives 0, right
            // 90, up 180, left -90, and a step of (2,1) gives 180 - 63.4 = 116.6. When the
            // components are equal, as with no motion or an exact up-right diagonal, the current z
            // rotation is kept.
            if (velocityX < velocityY)
            {
                rotation = Vector2.Angle(new Vector2(velocityX, 0), new Vector2(velocityX, velocityY));

                if (velocityY == 0 && velocityX < 0)
                {
                    rotation = -90.0f;
                }
                else if (velocityX == 0 && velocityY > 0)
                {
                    rotation = 180;
                }

                else if (velocityX > 0 && velocityY > 0)
                {
                    rotation += 90;
                }

                else if (velocityX < 0 && velocityY < 0)
                {
                    rotation -= 90;
                }

                else if (velocityX < 0 && velocityY > 0)
                {
                    rotation += 90;
                    rotation *= -1;
                }
            }
            else if (velocityX > velocityY)
            {
                rotation = Vector2.Angle(new Vector2(0.0f, velocityY), new Vector2(velocityX, velocityY));

                if (velocityX == 0 && velocityY < 0)
                {
                    rotation = 0;
                }
                else if (velocityY == 0 && velocityX > 0)
                {
                    rotation = +90.0f;
                }
                else if (velocityX > 0 && velocityY > 0)
                {
                    rotation = 180 - rotation;
                }
                else if (velocityX > 0 && velocityY < 0)
                {
                    rotation = rotation;
                }
                else if (velocityX < 0 && velocityY < 0)
                {
                    rotation *= -1;
                }
            }
            else
            {
                rotation = transform.eulerAngles.z;
            }

            if (willRotateToFaceDirectionOfMovement)
            {
                transform.eulerAngles = new Vector3(0, 0, rotation);
            }

            transform.position = newPos;

            // Wrapped by the base time, not the varied one; e.g. with base 10, 12 s of elapsed
            // time becomes 2 s.
            currentTime %= basePatrolTime;
        }
    }

    public void MoveToNextSegment()
    {
        if (patrolSpline == null)
        {
            if (wayPoints.Count > 0)
            {
                // Looping mode; with 3 waypoints the order is 1, 2, 0, 1 and so on.
                if (!pingPong)
                    currentSegment = (currentSegment + 1) % (wayPoints.Count);
                else
                {
                    // Ping-pong turns back at either end. With 3 waypoints the order is 1, 2,
                    // 1, 0, 1 and so on.
                    currentSegment += dir;
                    if (currentSegment < 0)
                    {
                        dir *= -1;
                        // Turn back to index 1, or 0 when only one waypoint exists.
                        currentSegment = Mathf.Clamp(1, 0, wayPoints.Count - 1);
                    }
                    else if (currentSegment >= wayPoints.Count)
                    {
                        dir *= -1;
                        // Turn back to the second-last index; with one waypoint this clamps to 0.
                        currentSegment = Mathf.Clamp(wayPoints.Count - 2, 0, wayPoints.Count - 1);
                    }
                }

                // Without an AnimManager instance the index still advances but no move or callback
                // is set up, so the patrol stops here.
                if (AnimManager.Instance != null)
                {
                    //determine the rotation of the transform to make it look at the next move dest
                    float velocityX = wayPoints[currentSegment].position.x - transform.position.x;
                    float velocityY = wayPoints[currentSegment].position.y - transform.position.y;

                    float rotation;

                    // Same facing calculation as in Update, here from the current position toward
                    // the next waypoint.
                    if (velocityX < velocityY)
                    {
                        rotation = Vector2.Angle(new Vector2(velocityX, 0), new Vector2(velocityX, velocityY));

                        if (velocityY == 0 && velocityX < 0)
                        {
                            rotation = -90.0f;
                        }
                        else if (velocityX == 0 && velocityY > 0)
                        {
                            rotation = 180;
                        }

                        else if (velocityX > 0 && velocityY > 0)
                        {
                            rotation += 90;
                        }

                        else if (velocityX < 0 && velocityY < 0)
                        {
                            rotation -= 90;
                        }

                        else if (velocityX < 0 && velocityY > 0)
                        {
                            rotation += 90;
                            rotation *= -1;
                        }
                    }
                    else if (velocityX > velocityY)
                    {
                        rotation = Vector2.Angle(new Vector2(0.0f, velocityY), new Vector2(velocityX, velocityY));

                        if (velocityX == 0 && velocityY < 0)
                        {
                            rotation = 0;
                        }
                        else if (velocityY == 0 && velocityX > 0)
                        {
                            rotation = +90.0f;
                        }
                        else if (velocityX > 0 && velocityY > 0)
                        {
                            rotation = 180 - rotation;
                        }
                        else if (velocityX > 0 && velocityY < 0)
                        {
                            rotation = rotation;
                        }
                        else if (velocityX < 0 && velocityY < 0)
                        {
                            rotation *= -1;
                        }
                    }
                    else
                    {
                        rotation = transform.eulerAngles.z;
                    }

                    if (willRotateToFaceDirectionOfMovement)
                    {
                        transform.eulerAngles = new Vector3(0, 0, rotation);
                    }

                    AnimManager.MoveTo(transform, wayPoints[currentSegment].position, timePerSegment, EaseFunctions.Linear, UnityEngine.Space.World);
                    // Registers this method on the transform after the move, which keeps the
                    // waypoint patrol going.
                    AnimManager.Callback(transform, MoveToNextSegment);
                }
            }
        }
    }
}
