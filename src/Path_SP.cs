using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Create a comprehensive NEW CATMULL-ROM PATH.
/// </summary>
public class Path_SP : MonoBehaviour {
	
	/// <summary>
	/// List of control points (Transforms) that define this path.
	/// </summary>
	
	public List<Transform> path;
	
	/// <summary>
	/// List of points that define the generated sequence output.
	/// </summary>
	
	public List<Vector3> sequence;

	/// <summary>
	/// Number of steps to generate between control points.
	/// </summary>
	
	public int steps = 5;
	
	/// <summary>
	/// Enable loop rendering. Loop will not occur if the number of control points is less than 3.
	/// </summary>
	
	public bool loop = true;
	
	/// <summary>
	/// Color used for drawing the hermite spline.
	/// </summary>
	
	public Color color = Color.white;

	/// <summary>
	/// Sets the parent of the cube that indicates the movement
	/// </summary>
	public Transform parent;
	public Transform _gameObject;
	
	public List<GameObject> ListCube;
	

  /// <summary>
  /// Recalculate the spline after enter play.
  /// </summary>
	void Start(){
		Invoke ("wait" , 1f);
	}

	/// <summary>
	/// Run once the editor is updated.
	/// </summary>
	protected virtual void OnDrawGizmos ()
	{

		// Calculate the new sequence.
		FillSequence();
		
		
	}

	/// <summary>
	/// Calculate points between control points using SplineCalculation.NewCatmullRom.
	/// </summary>
	
	protected void FillSequence ()
	{

		sequence = SplineCalculation.NewCatmullRom(path, steps, loop);
		

	}
	/// <summary>
	/// Create boxes specific to calculation
	/// </summary>
	void newCube (){
		
		for (int i = 0; i < sequence.Count; i ++) {
			GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
			go.name = "Cube_" + i;
			go.transform.position = sequence [i];
			go.transform.parent = parent;
			
			Destroy (go.GetComponent<BoxCollider> ());
			Destroy (go.GetComponent<MeshRenderer> ());
			Destroy (go.GetComponent<MeshFilter> ());
			
			ListCube.Add(go);
			
		}
		for (int j = 0 ; j < ListCube.Count ; j++ ){
			
			if (j == ListCube.Count - 1) {
				ListCube[j].transform.LookAt (ListCube[1].transform);
			
			}else{
				ListCube[j].transform.LookAt (ListCube[j+1].transform);	
			}
			
		}

		
	}
	
	public int controlPoint;

	public string name = string.Empty;

	void wait (){//Finding the control points

		for (int i = 1; i <=controlPoint; i++) {
			string gameObjectNames = name + i.ToString ();
			
			if (GameObject.Find (gameObjectNames) == null) {
				break;
			}else{
					
				_gameObject = GameObject.Find (gameObjectNames).GetComponent<Transform>();
				path.Add (_gameObject);
			}		
			
		}
		FillSequence ();
		newCube ();
		
		ai = GameObject.FindGameObjectsWithTag ("AI");
		for (int i = 0 ; i < ai.Length ; i ++) {
			if (ai[i].GetComponent<AIWaypointEditor>().folderName == transform.name) {
				ai[i].GetComponent<AI_power>().waypoints = ListCube;
			}
		}
	}
	
	/// <summary>
	/// Add to the GameObject(AI) with the specific information given by tge cube.
	/// </summary>
	public GameObject[] ai;

	
}
