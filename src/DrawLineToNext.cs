/*
 * In the editor only, links an object named prefix_N to its sibling prefix_N+1. When show is set,
 * it copies its material colour to that sibling, draws a debug line to it, and hands show on down
 * the chain.
 */
using UnityEngine;


[ExecuteInEditMode]
public class DrawLineToNext : MonoBehaviour {

	public bool show = false; 
	Color color = Color.cyan;

	public void OnDrawGizmos() {
		if (Application.isPlaying)
			return;
		
		color = renderer.sharedMaterial.color;
		
		string name = gameObject.name;
		int lastIndex = name.LastIndexOf("_");
		if (lastIndex < 0)
			return;
		string prefix = name.Substring(0, lastIndex);
		string numberString = name.Substring(lastIndex + 1);
		int n;
		if (int.TryParse(numberString, out n)){
			// For Node_4 the prefix is Node and the number is 4, so the lookup targets a sibling
			// named Node_5.
			n++;
			
			string nextName = prefix + "_" + n;
			
			Transform nextChild = gameObject.transform.parent.FindChild(nextName);
			if (nextChild != null) {
				
				if(show)
				{
					nextChild.renderer.sharedMaterial.color = renderer.sharedMaterial.color;
					
					Debug.DrawLine(transform.position, nextChild.position, color);
				}
				DrawLineToNext next = nextChild.gameObject.GetComponent<DrawLineToNext>();
				if(next != null)
				{
					next.show = show;
				}
				
			}
		}

	}

}
