/*
 * On Start, places one copy of police at each point's position and rotation.
 */
using UnityEngine;

public class PoliceSpawner : MonoBehaviour {
	public GameObject police;
	public Transform[] points;

	void Start () {
		foreach (Transform point in points) {
			Instantiate (police, point.position, point.rotation);
		}
	}
}
