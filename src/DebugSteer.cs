/*
 * Draws an empty 50-by-50 GUI group at screen position 100, 100.
 */
using UnityEngine;

public class DebugSteer : MonoBehaviour {
	
	void Start () {
	}
	
	void OnGUI () {
		GUI.BeginGroup (new Rect (100, 100, 50, 50));
		GUI.EndGroup ();
	}
}
