/*
 * Holds a single flag, isDead, and declares no methods.
 */
using UnityEngine;

public class PlayerHealthSystem : MonoBehaviour {
	public bool isDead;
}
