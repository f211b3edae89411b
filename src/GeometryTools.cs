using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
* Helper functions for polygon geometry and building meshes from outlines
*/
public static class GeometryTools
{
	/// <summary>
	/// Returns twice the signed area in the x-y plane, ignoring z, and is negative for
	/// counterclockwise order. Example: (0,0), (1,0), (0,1) gives -1.
	/// </summary>
	public static float GetTriangleArea(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		return (p1.x + p2.x) * (p1.y - p2.y) +
			(p2.x + p3.x) * (p2.y - p3.y) +
			(p3.x + p1.x) * (p3.y - p1.y);
	}

	/// <summary>
	/// A node is an ear when its corner turns counterclockwise and no other listed point lies in
	/// its triangle. Its neighbours wrap around both ends of the list.
	/// </summary>
	static bool IsEar(IList<Vector3> points, LinkedListNode<int> currentNode)
	{

		// p1, p2, p3
		int currIndex = currentNode.Value;
		int prevIndex = (currentNode.Previous == null) ? currentNode.List.Last.Value : currentNode.Previous.Value;
		int nextIndex = (currentNode.Next == null) ? currentNode.List.First.Value : currentNode.Next.Value;

		Vector3 p0 = points[prevIndex];
		Vector3 p1 = points[currIndex];
		Vector3 p2 = points[nextIndex];

		float area = GetTriangleArea(p0, p1, p2);

		// Side to the triangle formed by the three points
		/*
		 *    * p0
		 *   / \
		 * p1 * -* p2
		 */	
		if (area < 0)
		{
			// Check that no other points are in this region
			/*
			 *    * p0
			 *   / \ 
			 * p1 *###* p2
			 */
			foreach (int idx in currentNode.List)
			{
				// Points are skipped by index, so a separate point at the same position as a
				// corner still counts and blocks the ear.
				if (idx == currIndex ||
					idx == prevIndex ||
					idx == nextIndex)
					continue;

				if (PointInTriangle(p0, p1, p2, points[idx]))
				{
					return false;
				}
			}

			return true;
		}

		Debug.Log ("TRIANGLE AREA === 0");
		// Both clockwise and collinear corners end up here.
		return false;
	}

	///
	/// Simplifies the outline of a set of poits ("a poly line") 
	/// The output might have fewer points and not every point will be on the line
	/// 
	public static List<Vector3> SimplifyPolyLine(List<Vector3> verts, float threshhold)
	{
		LinkedList<Vector3> newPoints = new LinkedList<Vector3>();

		// Both endpoints are always kept. The list needs at least one vertex, and a single vertex
		// comes out twice.
		LinkedListNode<Vector3> firstNode = newPoints.AddFirst(verts[0]);
		newPoints.AddLast(verts[verts.Count - 1]);

		SimplifyPolyLine(verts, threshhold, 0, verts.Count - 1, newPoints, firstNode);

		List<Vector3> newPointsList = new List<Vector3>();
		foreach (var pnt in newPoints)
		{
			newPointsList.Add (pnt);
		}
		return newPointsList;
	}
	
	/// <summary>
	/// Inserts the farthest point between startIndex and endIndex whose distance to that segment
	/// exceeds the threshold, then recurses on both halves. Example: with threshold 1, (0,0),
	/// (5,3), (10,0) keeps (5,3), whose distance is 3.
	/// </summary>
	public static void SimplifyPolyLine(
		List<Vector3> verts, 
		float threshhold, 
		int startIndex, int endIndex,
		LinkedList<Vector3> newPoints,
		LinkedListNode<Vector3> startNode)
	{
		Line l = new Line(verts[startIndex], verts[endIndex]);
		
		int maxDistanceIndex = -1;
		float maxDistance = float.MinValue;

		for (int i = startIndex + 1; i <= endIndex - 1; i++)
		{
			Vector3 p = verts[i];
			float d = l.DistanceTo(p);
			Debug.Log ("Distance to Line " + d.ToString());
			
			// The comparison is strict, so a point at exactly the threshold distance is dropped.
			if (d > threshhold && d > maxDistance)
			{
				maxDistance = d;
				maxDistanceIndex = i;
			}
		}
		
		if (maxDistanceIndex >= 0)
		{
			// The left half inserts after startNode and the right half after this new node, so the
			// output keeps input order.
			LinkedListNode<Vector3> pnt = newPoints.AddAfter(startNode, verts[maxDistanceIndex]);
			
			SimplifyPolyLine(verts, threshhold, startIndex, maxDistanceIndex, newPoints, startNode);
			SimplifyPolyLine(verts, threshhold, maxDistanceIndex, endIndex, newPoints, pnt);
		}
		
	}

	/// <summary>
	/// Barycentric test that works in 3D. Points on an edge or corner count as inside.
	/// </summary>
	public static bool PointInTriangle ( Vector3 a, Vector3 b, Vector3 c, Vector3 p) 
	{ 
		Vector3 v0 = c - a;
		Vector3 v1 = b - a;
		Vector3 v2 = p - a;
		
		float dot00 = Vector3.Dot(v0, v0);
		float dot01 = Vector3.Dot(v0, v1);
		float dot02 = Vector3.Dot(v0, v2);
		float dot11 = Vector3.Dot(v1, v1);
		float dot12 = Vector3.Dot(v1, v2);
	
		float invDenom = 1 / (dot00 * dot11 - dot01 * dot01);
		float u = (dot11 * dot02 - dot01 * dot12) * invDenom;
		float v = (dot00 * dot12 - dot01 * dot02) * invDenom;
		
		return (u >= 0) && (v >= 0) && (u + v <= 1);
	}

	/// <summary>
	/// Closes the input list in place by appending its first point when needed, and throws on an
	/// empty list. Returns three indices per triangle: n - 2 triangles for n distinct points, each
	/// ordered previous, corner, next.
	/// </summary>
	public static List<int> TriangulateFace(List<Vector3> verticesList)
	{
		// Make sure it has been closed
		if (verticesList[0] != verticesList[verticesList.Count-1])
		{
			verticesList.Add(verticesList[0]);
		}

		int[] indices = new int[verticesList.Count - 1];
		List<TriangleIndex> triangles = new List<TriangleIndex>();

		/// NOTE: last item is a duplicate of first. Thus is excluded in indices with '-1'
		/// 
		for (int i = 0; i < indices.Length; i++)
		{
			indices[i] = i;
		}

		// Create a doubly linked list. Vertices are added and removed as triangles 
		// are created, while iterating over the vertices
		LinkedList<int> indexList = new LinkedList<int>(indices);

		while (indexList.Count > 2)
		{
			// We iterate until we find a triangle
			var current = indexList.First;
			// If no node is an ear, the scan ends on the last node and that node is clipped
			// anyway, so the loop always shrinks the list.
			LinkedListNode<int> curr = current;
			while (current != null)
			{
				curr = current;
				if (IsEar(verticesList, curr)) break;
				current = current.Next;
			}

			// We also keep track of 
			// the index of the triangle's vertices
			int currIndex = curr.Value;
			int prevIndex = (curr.Previous == null) ? curr.List.Last.Value : curr.Previous.Value;
			int nextIndex = (curr.Next == null) ? curr.List.First.Value : curr.Next.Value;


			// Here we add vert[prev, current, next] face
			// Order of indices in the resulting mesh
			triangles.Add(new TriangleIndex(prevIndex, currIndex, nextIndex));

			// Then clip it
			indexList.Remove(curr);
		}

		List<int> triangleIndices = new List<int>();
		foreach (TriangleIndex t in triangles)
		{
			triangleIndices.Add(t.I1);
			triangleIndices.Add(t.I2);
			triangleIndices.Add(t.I3);
		}
		return triangleIndices;

	}


	public static Mesh Create2DMeshFromPoints(List<Vector3> verticesList)
	{
		// Creates a list with indices to the vertices of the triangles
		List<int> verticesIndices = TriangulateFace(verticesList);

		Mesh mesh = new Mesh();
		// Vertices are assigned before triangles because Unity rejects indices past the current
		// vertex count. The closing duplicate stays in the vertex array unused.
		mesh.vertices = verticesList.ToArray();
		mesh.triangles = verticesIndices.ToArray();

		// Configure Mesh to be lit correctly
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();

		return mesh;
	}

	/// <summary>
	/// Uses the same sign convention as GetTriangleArea, halved. The edge from the last point back
	/// to the first is not added, so the list must already be closed. Example: (0,0), (1,0), (1,1),
	/// (0,1), (0,0) gives -1.
	/// </summary>
	public static float GetPolygonArea(IList<Vector3> points)
	{
		float area = 0;
		Vector3 p1, p2;

		p1 = points[0];
		for (int i = 0; i < points.Count; i++)
		{
			p2 = points[i];
			area += (p1.x + p2.x) * (p1.y - p2.y);
			p1 = p2;
		}
		return area * 0.5f;	
	}

	/// <summary>
	/// Create a mesh model for 3D rendering.
	/// </summary>
	/// <remarks>
	/// The resulting mesh looks like a wall or a fence. It is built in blocks; lines from wall top to bottom, 
	/// then triangles between adjacent wall "sections" for the two vertical faces, then a view from the top
	/// with a flat face from the top for the top of the wall.
	/// </remarks>
	/// <param name="vertices">Vertices list.	</param>
	public static Mesh Create3DMeshFromPoints(List<Vector3> vertices)
	{
		// Walls extend this many units toward negative z.
		int wallDepth = 300;
		List<Vector3> extrudedVertices = new List<Vector3>();
		List<int> triangles = new List<int>();

		// Create a set of vertices list by translating (copies) of the original vertices by the wall depth
		List<int> indicesOfOriginalPts = TriangulateFace(vertices);

		// Read after TriangulateFace has closed the list and before AddRange doubles it, so the
		// count includes the closing duplicate.
		int wallVertexCount = vertices.Count; // Because otherwise we update the counter...

		for(int i=0; i<vertices.Count; i++)
		{
			extrudedVertices.Add(new Vector3(vertices[i].x, vertices[i].y, vertices[i].z - wallDepth));
		}

		// This changes the caller's list: it now holds the original points followed by their
		// extruded copies.
		vertices.AddRange(extrudedVertices);


		for(int i=0; i < wallVertexCount; i++)
		{
			// Vertices of the tirangles that make up the vertical faces of the wall new model
			int p1 = i;
			// Wraps the last side back to vertex 0. Since the last point duplicates the first,
			// that side has zero width. Example: a square closes to 5 points, giving 10 vertices
			// and 30 side indices.
			int p2 = (i + 1) % wallVertexCount;
			int p3 = i + wallVertexCount;
			int p4 = p2 + wallVertexCount;
			// Two triangles for each face of the wall
			triangles.Add(p1);
			triangles.Add(p3);
			triangles.Add(p4);

			triangles.Add(p1);
			triangles.Add(p4);
			triangles.Add(p2);
		}

		// Add the top triangles
		for (int i = 0; i < indicesOfOriginalPts.Count; i++)
		{
			// The top face reuses the triangulation of the original points unchanged.
			triangles.Add(indicesOfOriginalPts[i]);
		}

		// And the bottom triangles
		indicesOfOriginalPts.Reverse(); // Reverse so that the normal is back
		for (int i = 0; i < indicesOfOriginalPts.Count; i++)
		{
			// The offset moves each index onto the extruded copy of the same point.
			triangles.Add(indicesOfOriginalPts[i] + wallVertexCount);
		}
		/// NOTE: Bottom triangle set implicity appended with offset to be the index properly offset into the extruded
		/// vertices.


		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = triangles.ToArray();
		
		// Configure Mesh to be lit correctly
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		mesh.Optimize();
		
		return mesh;
	}
}

/// <summary>
/// A segment between two points.
/// </summary>
public struct Line
{
	public Vector3 Start;
	public Vector3 End;

	public Line(Vector3 start, Vector3 end)
	{
		Start = start;
		End = end;
	}

	public Vector3 GetValue(float t)
	{
		// t = 0 gives Start and t = 1 gives End. Other values extrapolate along the line.
		return (End - Start) * t + Start;
	}

	/// <summary>
	/// Calculate the intersection with a plane
	/// </summary>
	/// <param name="plane">Plane.</param>
	/// <param name="t">The distance from the first point of the line to the intersection with the line</param>
	/// <returns>True if there is an intersection, false otherwise</returns>
	public bool Intersect(Plane plane, out float t)
	{
		// Unity normalizes the ray direction, so t is a world distance from Start, not a fraction
		// of the segment. Hits beyond End still return true.
		Ray ray = new Ray(Start, (End - Start));
		return plane.Raycast(ray, out t);
	}

	/// <summary>
	/// The distance from the line to the point
	/// 
	///      * pnt  
	///    \    /
	/// *---*--*---* (line)
	///  start  end
	/// </summary>
	/// <param name="pnt">Pnt.</param>
	public float DistanceTo(Vector3 pnt)
	{
		// Measures distance to the segment, not the infinite line; beyond either end it is the
		// distance to that endpoint. Example: Start (0,0,0), End (10,0,0) and point (4,3,0) give
		// 3.
		Vector3 v = End - Start;
		Vector3 w = pnt - Start;
		
		float c1 = Vector3.Dot(w, v);
		// A zero-length segment gives c1 = 0, so the distance to Start is returned.
		if ( c1 <= 0 )
			return Vector3.Distance(pnt, Start);
		
		float c2 = Vector3.Dot(v, v);
		if ( c2 <= c1 )
			return Vector3.Distance(pnt, End);

		float b = c1 / c2;
		Vector3 pb = Start + new Vector3 (b * v.x, b * v.y, b * v.z);
		return Vector3.Distance(pnt, pb);
	}

	public override string ToString ()
	{
		return "(" + Start.x + "," + Start.y + "," + Start.z + ")" + "-" + "(" + End.x + "," + End.y + "," + End.z + ")";
	}

}

public struct TriangleIndex
{
	public int I1;
	public int I2;
	public int I3;

	public TriangleIndex(int i1, int i2, int i3)
	{
		I1 = i1;
		I2 = i2;
		I3 = i3;
	}
}
