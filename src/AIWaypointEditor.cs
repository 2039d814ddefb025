using UnityEngine;

/// <summary>
/// Names the waypoint folder and prefix of an AI car's path (Path_SP matches folderName).
/// </summary>
public class AIWaypointEditor : MonoBehaviour {
	public string folderName;
	public string preName;
}
