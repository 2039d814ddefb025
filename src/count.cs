/*
 * Holds a single public integer, a, and has no behaviour.
 */
using UnityEngine;

public class count : MonoBehaviour {
    public int a;
}
