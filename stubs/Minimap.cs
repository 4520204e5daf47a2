// Stand-in for the minimap asset: the fields that the scripts set.
using UnityEngine;

public class MapCanvasController : MonoBehaviour {
	public Transform playerTransform;
}

public class MapMarker : MonoBehaviour {
	public bool isActive;
}
