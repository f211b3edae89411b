// Stand-in for the spline plug-in: a closed path through its points (local to its object),
// sampled with spline.GetPoint(t), t from 0 to 1 once around.
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();
	public RageSpline spline { get { return this; } }

	/// <summary>Straight segments between the points, each an equal share of t; t wraps.</summary>
	public Vector3 GetPoint(float t)
	{
		int n = points.Count;
		if (n == 0) return Vector3.zero;
		float s = Mathf.Repeat(t, 1f) * n;
		int i = Mathf.Clamp((int)s, 0, n - 1);
		return Vector3.Lerp(points[i], points[(i + 1) % n], s - i);
	}
}
