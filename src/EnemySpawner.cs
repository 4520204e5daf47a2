using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {
	public GameObject Player;
	public GameObject enemy;
	public GameObject[] spawnPoints;

	void Start () {
		StartCoroutine (SpawnWave ());
	}
	public void reSpawnEnemies (bool respawn) {
		if (respawn) {
			StartCoroutine (SpawnWave ());
		}
	}
	/// <summary>
	/// The current level's NumOfInitialEnemies, one every EnemieSpawnWait seconds, taking the active
	/// spawn points in turn. Each enemy chases Player.
	/// </summary>
	IEnumerator SpawnWave () {
		List<GameObject> points = new List<GameObject> ();
		foreach (GameObject point in spawnPoints) {
			if (point.activeInHierarchy) {
				points.Add (point);
			}
		}
		for (int i = 0; i < LevelManager.Instance.currentLevel.NumOfInitialEnemies && points.Count > 0; i++) {
			GameObject e = (GameObject)Instantiate (enemy, points [i % points.Count].transform.position, Quaternion.identity);
			e.GetComponent<Tutorial> ().target = Player;
			yield return new WaitForSeconds (LevelManager.Instance.currentLevel.EnemieSpawnWait);
		}
	}
}
