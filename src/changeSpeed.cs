/*
 * Lets the player pick the car's top speed with three on-screen buttons, and moves the object
 * forward again after it passes a fixed point on z. Start caches the PowerEngine on the same
 * object and the scale from an 800×480 reference screen, and OnGUI applies that scale through
 * GUI.matrix.
 */
using UnityEngine;

public class changeSpeed : MonoBehaviour {
    [HideInInspector]
	public float screenwidth = 800;
    [HideInInspector]
	public float screenheight = 480;
    [HideInInspector]
    public float scalewidth;
    [HideInInspector]
    public float scaleheight;

	PowerEngine pe; 

	// Use this for initialization
	void Start () {
		// Screen.width is an int but screenwidth is a float, so this is float division. A 1600×960
		// screen gives a scale of 2 on both axes.
		scalewidth = Screen.width / screenwidth;	//计算宽高比
		scaleheight = Screen.height / screenheight;
		pe = gameObject.GetComponent <PowerEngine> (); 
	}
	
	void FixedUpdate () {
		// Once z drops below -4932, x and y are also reset to zero.
		if (transform.position.z < -4932 ) {
			transform.position = new Vector3(0,0,4994f);
		}


	
	}


	void OnGUI()
	{


		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, 
		                           new Vector3 (scalewidth, scaleheight, 1));
		
		GUIStyle style = new GUIStyle ();
		style.normal.textColor = Color.black;
		style.fontSize = 30;

		// Rectangles use reference coordinates, so x 700 with width 100 ends at the right edge of
		// the 800-wide layout.
		if (GUI.Button(new Rect(700,200,100,50),"200",GUI.skin.button))
		{
			pe.Maxspeed = 200;

		}

		if (GUI.Button(new Rect(700,300,100,50),"300",GUI.skin.button))
		{
			pe.Maxspeed = 300;
		}


		if (GUI.Button(new Rect(700,400,100,50),"400",GUI.skin.button))
		{
			pe.Maxspeed = 400;
			
		}
	}
}
