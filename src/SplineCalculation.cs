using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Catmull-Rom curve through a path's control points.
/// </summary>
public static class SplineCalculation {

	//steps points a segment; closed back to the first point when loop and 3 points or more
	public static List<Vector3> NewCatmullRom (List<Transform> path, int steps, bool loop) {
		List<Vector3> points = new List<Vector3>();
		int count = path.Count;
		if (count < 2) {
			for (int i = 0; i < count; i++) {
				points.Add(path[i].position);
			}
			return points;
		}
		bool closed = loop && count >= 3;
		int segments = closed ? count : count - 1;
		for (int i = 0; i < segments; i++) {
			Vector3 p0 = point(path, i - 1, closed);
			Vector3 p1 = point(path, i, closed);
			Vector3 p2 = point(path, i + 1, closed);
			Vector3 p3 = point(path, i + 2, closed);
			for (int j = 0; j < steps; j++) {
				points.Add(catmullRom(p0, p1, p2, p3, (float)j / steps));
			}
		}
		//the end: the first point again when closed, else the last
		points.Add(closed ? path[0].position : path[count - 1].position);
		return points;
	}

	//wraps round when closed, else repeats the end points
	private static Vector3 point (List<Transform> path, int i, bool closed) {
		int count = path.Count;
		if (closed) {
			return path[(i + count) % count].position;
		}
		return path[Mathf.Clamp(i, 0, count - 1)].position;
	}

	private static Vector3 catmullRom (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		float t2 = t * t;
		float t3 = t2 * t;
		return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
	}
}
