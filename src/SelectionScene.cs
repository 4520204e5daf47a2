/*
 * LevelManager is both a serializable per-level settings record and a lazily created singleton.
 * The singleton's currentLevel points at the chosen record, which other scripts read.
 * SelectionScene keeps one record per level from the Inspector and reads the unlocked count from
 * PlayerPrefs "LevelOpen". It enables that many buttons named Level1, Level2 and so on. OpenLevel
 * stores the chosen record with its number and shows the loading object.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

[System.Serializable]
public class LevelManager
{
	private static LevelManager instance;

	private LevelManager()
	{}
	
	public static LevelManager Instance
	{
		get
		{
			// Created on first access; the private constructor keeps this the only instance made
			// through code.
			if (instance == null)
			{
				instance = new LevelManager();
			}
			return instance;
		}
	}

	[HideInInspector]
	public LevelManager currentLevel;
	public int NumOfEnemies; 
	public int NumOfInitialEnemies;
	public int EnemieSpawnWait;
	public bool isPlayerHelper;


	[Space(10)] 
	public float Time;
	public float levelStartTime;
	public bool isEnableTime;

	[Space(10)] 
	public int CoinsOnComplete;
	public int levelNumber;

	[Space(10)]
	public bool willStartWithVideo;
	public bool willEndWithVideo;
	public bool willStartWithDailog;
	public bool willEndWithDailog;
	[Space(10)]
	public float endVideoTime;

	[Space(10)]
	public string MissionStatement;
}

public class SelectionScene : MonoBehaviour {

	public GameObject Loading;
	private int currentLevels;
	private int unlockedLevels;

	[Space(15)]
	public LevelManager[] levels;

	CustomContoller instance;
	void Awake()
	{
		print (LevelManager.Instance.MissionStatement);
		// GetInt returns 0 for a missing key, so on first run level 1 is unlocked; only 16 is
		// pulled back to 15.
		if (PlayerPrefs.GetInt ("LevelOpen") == 0) {
			PlayerPrefs.SetInt("LevelOpen",1);
		} 
		if (PlayerPrefs.GetInt ("LevelOpen") == 16) {
			PlayerPrefs.SetInt("LevelOpen",15);
		} 
		unlockedLevels = PlayerPrefs.GetInt ("LevelOpen");
	}

	void Start () {
		for (int i = 1; i <= unlockedLevels; i++) 
		{
			// GameObject.Find returns only active objects; if any Level1 to LevelN is missing,
			// this throws a NullReferenceException.
			GameObject.Find("Level"+i).transform.GetChild(0).gameObject.SetActive(false);
			GameObject.Find ("Level" + i).GetComponent<Button> ().enabled = true;
		}
		Time.timeScale =1;
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}
	}
	public void OpenLevel(int num)
	{
		// num is 1-based: OpenLevel(3) uses levels[2] and stamps levelNumber 3 over the Inspector
		// value.
		LevelManager.Instance.currentLevel = levels [num-1];
		LevelManager.Instance.currentLevel.levelNumber = num;
		Loading.SetActive(true);

		GameObject.Find ("Level" + num).GetComponent<Image> ().enabled = false;
	}	

	public void homeButtonPressed()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void backBtnPressed()
	{
		Application.LoadLevel ("MissionSelection");
	}

	public void ExitGame()
	{
		Application.Quit ();
	}

	public void backlevel()
	{
		Application.LoadLevel ("MainMenu");
	}


}
