/*
 * On Start, places one copy of helper at each point's position and rotation.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {
	public GameObject helper;
	public Transform[] points;

	void Start () {
		foreach (Transform point in points) {
			Instantiate (helper, point.position, point.rotation);
		}
	}
}
