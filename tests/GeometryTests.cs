/*
 * Checks GeometryTools' triangulation, area, point-in-triangle and polyline simplification, and
 * Line's segment distance and plane intersection, each against small shapes whose answers can be
 * worked by hand. The first test shows that TriangulateFace adds a point to the list it is given,
 * so each mesh builder gets a fresh Square() rather than the list already triangulated.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Polygon and line tools.
public class GeometryTests
{
	static List<Vector3> Square()
	{
		// Counter-clockwise unit square, as the ear test expects.
		return new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) };
	}

	[Fact]
	public void TriangulatesMeshesAndMeasuresPolygons()
	{
		List<Vector3> square = Square();
		// Six indices are two triangles. The next assertion shows that the call also grows the
		// input from 4 to 5 points.
		List<int> triangles = GeometryTools.TriangulateFace(square);
		Assert.Equal(6, triangles.Count);
		Assert.Equal(5, square.Count);
		// Abs drops the sign, which depends on winding; only the unit area is checked, to 4
		// decimals.
		Assert.Equal(1f, System.Math.Abs(GeometryTools.GetPolygonArea(square)), 4);
		// The area is signed, and this triangle is expected to give exactly -1.
		Assert.Equal(-1f, GeometryTools.GetTriangleArea(Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0)));

		// A new square, since the earlier list now holds 5 points.
		Mesh flat = GeometryTools.Create2DMeshFromPoints(Square());
		Assert.Equal(6, flat.triangles.Length);
		Mesh wall = GeometryTools.Create3DMeshFromPoints(Square());
		// Vertices at z = -300 show the outline was given depth as well as its flat face.
		Assert.Contains(wall.vertices, v => v.z == -300f);
		// Every index must name an existing vertex, from 0 to Length - 1.
		Assert.All(wall.triangles, i => Assert.InRange(i, 0, wall.vertices.Length - 1));
	}

	[Fact]
	public void PointInTriangleCountsEdgesAsInside()
	{
		Vector3 a = Vector3.zero, b = new Vector3(4, 0, 0), c = new Vector3(0, 4, 0);
		Assert.True(GeometryTools.PointInTriangle(a, b, c, new Vector3(1, 1, 0)));
		// (2, 0) lies on edge ab and counts as inside.
		Assert.True(GeometryTools.PointInTriangle(a, b, c, new Vector3(2, 0, 0)));
		// (3, 3) has x + y = 6, past the hypotenuse x + y = 4, so it is outside.
		Assert.False(GeometryTools.PointInTriangle(a, b, c, new Vector3(3, 3, 0)));
	}

	[Fact]
	public void SimplifyKeepsOnlyPointsFartherThanTheThreshold()
	{
		List<Vector3> line = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(2, 0.1f, 0), new Vector3(5, 3, 0), new Vector3(10, 0, 0) };
		List<Vector3> kept = GeometryTools.SimplifyPolyLine(line, 1f);
		// Measured from the chord (0,0)-(10,0), (2, 0.1) is 0.1 away and is dropped, while (5, 3)
		// is 3 away and kept.
		Assert.Equal(new[] { line[0], line[2], line[3] }, kept);
	}

	[Fact]
	public void LineMeasuresToTheSegmentAndMeetsPlanes()
	{
		Line line = new Line(Vector3.zero, new Vector3(10, 0, 0));
		Assert.Equal(3f, line.DistanceTo(new Vector3(4, 3, 0)), 4);
		// (13, 4) projects past the end (10, 0), so the distance is to that endpoint: sqrt(3² +
		// 4²) = 5, not the 4 to the infinite line.
		Assert.Equal(5f, line.DistanceTo(new Vector3(13, 4, 0)), 4);
		float t;
		Assert.True(line.Intersect(new Plane(Vector3.right, new Vector3(6, 0, 0)), out t));
		// t comes back as 6, the distance from the start to x = 6, not the fraction 0.6 of the
		// 10-long segment.
		Assert.Equal(6f, t, 4);
		// A line along y = 0 is parallel to the plane y = 1, so there is no hit.
		Assert.False(line.Intersect(new Plane(Vector3.up, new Vector3(0, 1, 0)), out t));
	}
}
