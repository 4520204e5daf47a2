using UnityEngine;

/// <summary>
/// On the level selection's Loading object: once shown, it loads the gameplay scene, which follows the
/// level selection in build order.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	void Start () {
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
