/*
 * Draws editor gizmo lines through the child transforms in hierarchy order, tracing a path.
 */
using UnityEngine;

public class PathShow : MonoBehaviour {

	public Transform[] AllPaths;
	public Color Cgizmoz;

	void OnDrawGizmos()
	{
		AllPaths = transform.GetComponentsInChildren<Transform>();
		for (int i = 0; i < AllPaths.Length; i++) {
			// Index 0 is this object itself, so lines begin at child 1 to child 2.
			if (i > 1)
			{
				if(AllPaths[i] != transform)
				{

					Gizmos.DrawLine(AllPaths[i - 1].position,AllPaths[i].position);
				}

			}
		}
	}

}
