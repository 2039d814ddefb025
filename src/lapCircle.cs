using UnityEngine;

/// <summary>
/// The lap sign: shows lap n with its renderer's n-th material (the last beyond the count).
/// </summary>
public class lapCircle : MonoBehaviour {

	public void setMaterial (int lap) {
		Material[] laps = renderer.materials;
		renderer.material = laps[Mathf.Min(lap, laps.Length) - 1];
	}
}
