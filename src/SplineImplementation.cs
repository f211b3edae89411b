/*
 * Contracts for curves evaluated at a parameter t; the 3D form also gives velocity and
 * acceleration at t.
 */
using UnityEngine;

#region Splines Interface

public interface ISpline2D
{
	Vector3 ComputeValue( float t );
}

public interface ISpline3D
{
	Vector3 ComputeValue( float t );
	Vector3 ComputeVelocity( float t );
	Vector3 ComputeAcceleration( float t );
}

#endregion
