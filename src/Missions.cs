/*
 * On Start, fills this object's Text with the current level's mission statement.
 */
using UnityEngine;
using UnityEngine.UI;

public class Missions : MonoBehaviour {

	void Start () {
		GetComponent<Text> ().text = LevelManager.Instance.currentLevel.MissionStatement;
	}
}
