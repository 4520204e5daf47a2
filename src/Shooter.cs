/*
 * Holds a single float, castleStoppingDistance, and declares no methods.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {
	public float castleStoppingDistance;
}
