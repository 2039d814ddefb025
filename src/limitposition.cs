using UnityEngine;

/// <summary>
/// Marks a car limited by PowerEngine.EveryCarlimit; it has no behaviour.
/// </summary>
public class limitposition : MonoBehaviour {
}
