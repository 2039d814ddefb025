/*
 * When enabled with isdes set, destroys its own object on devices reporting under 512 MB system
 * memory. Otherwise it shows graphics memory, system memory and quality level on screen.
 */
using UnityEngine;

public class MemoryAndRam : MonoBehaviour {
	
	public bool isdes=false;
	public bool isSearch=false;
	public string url =string.Empty;

	void OnEnable () {

		if(isdes && SystemInfo.systemMemorySize< 512)
			DestroyImmediate(gameObject);
		else
		{
			
		}

		if (isSearch) {
		}
	
	}
	
	void OnGUI ()
	{
		GUILayout.BeginVertical ();
		GUILayout.Label (SystemInfo.graphicsMemorySize.ToString ());
		GUILayout.Label (SystemInfo.systemMemorySize.ToString ());
		GUILayout.Label (QualitySettings.GetQualityLevel().ToString ());
		GUILayout.EndVertical ();
	}
}
