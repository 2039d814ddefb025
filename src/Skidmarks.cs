using UnityEngine;

/// <summary>
/// Keeps the latest skid marks in a fixed ring; drawing them is the renderer's.
/// </summary>
public class Skidmarks : MonoBehaviour {

	public int maxMarks = 1024;

	//one mark; lastIndex is the mark it continues, -1 starts a new strip
	private struct markSection {
		public Vector3 pos;
		public Vector3 normal;
		public float intensity;
		public int lastIndex;
	}

	private markSection[] skidmarks;
	private int markIndex = 0;

	void Awake () {
		skidmarks = new markSection[maxMarks];
	}

	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex) {
		int index = markIndex;
		skidmarks[index].pos = pos;
		skidmarks[index].normal = normal;
		skidmarks[index].intensity = Mathf.Clamp01(intensity);
		skidmarks[index].lastIndex = lastIndex;
		markIndex = (markIndex + 1) % maxMarks;
		return index;
	}
}
