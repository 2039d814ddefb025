using UnityEngine;

/// <summary>
/// Puts the field of view that energyControl sets (wider during N2O) on its camera.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public static float camerafeild = 70;

	void LateUpdate () {
		camera.fieldOfView = camerafeild;
	}
}
