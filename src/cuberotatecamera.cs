/*
 * Spins this object 0.8 degrees about Y each frame, so its speed depends on frame rate.
 */
using UnityEngine;

public class cuberotatecamera : MonoBehaviour {

	public static bool tyreR = false;
	void Start () {
		tyreR = false;
	
	}
	
	void Update () {
		transform.Rotate (0, 0.8f, 0);
	}
}
