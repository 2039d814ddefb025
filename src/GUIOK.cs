/*
 * Edits levelID in a text field, keeping the old value on non-integer input. A button calls
 * setIsGravity(false).
 */
using UnityEngine;

public class GUIOK : MonoBehaviour {
	
	public int levelID;
	
	// Use this for initialization
	void Start () {
		saveData.getInstance().getCarValue(1);
	}
	
	void OnGUI () {
		
		int parsedLevelID;
		if (int.TryParse(GUI.TextField(new Rect(400, 150, 100, 25), levelID+""), out parsedLevelID))
			levelID = parsedLevelID;
		
		if(GUI.Button(new Rect(400, 200, 100, 50), "确定"))
		{
			saveData.getInstance().setIsGravity(false);
		}
		
	}
}
