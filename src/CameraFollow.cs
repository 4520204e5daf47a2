using UnityEngine;

/// <summary>
/// Follows its target. CustomContoller sends SetTar with the hero's camera point, and SetTarN to look at
/// level N's cutscene, whose target the scene sets in levelTargets [N].
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform target;
	public Transform[] levelTargets;
	public Vector3 offset;

	void Update () {
		if (target) {
			transform.position = target.position + offset;
		}
	}
	public void SetTar (Transform t) { target = t; }
	public void SetTar1 () { target = levelTargets [1]; }
	public void SetTar2 () { target = levelTargets [2]; }
	public void SetTar3 () { target = levelTargets [3]; }
	public void SetTar4 () { target = levelTargets [4]; }
	public void SetTar5 () { target = levelTargets [5]; }
	public void SetTar6 () { target = levelTargets [6]; }
	public void SetTar8 () { target = levelTargets [8]; }
	public void SetTar9 () { target = levelTargets [9]; }
}
