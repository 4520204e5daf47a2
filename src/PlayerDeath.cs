/*
 * Holds two flags, isEnteredInHouse and isRescued, and declares no methods.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour {
	public bool isEnteredInHouse;
	public bool isRescued;
}
