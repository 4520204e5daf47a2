/*
 * Watches a level while it plays. Start resets the static kill counters and flags, which this
 * class never increments, and takes a countdown from a table indexed by scene build index. Each
 * frame, Update shows the counters and applies the rules for the loaded scene. These rules
 * complete the level at a kill threshold, fail it for police deaths or a missing dog, or fire a
 * one-time mid-level event guarded by check1. When the countdown goes below zero, a dialog is
 * shown once. The end coroutines hide the HUD, wait, freeze time and show a dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TimeController : MonoBehaviour {
	
	public TextMesh timeTM;
	public TextMesh policeTime;

	public RectTransform EnemyKilled;
	public RectTransform AnimalKilled;
	public float timeToCompleteLevel;
	public static bool isGamePaused;
	/// <summary>
	/// Indexed by Application.loadedLevel, so it covers scenes 0 to 22; scene 2, for example, gets
	/// 100 seconds.
	/// </summary>
	int[] timeToCompleteLevels=  new int[]{180,180,100,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,500000,1000,1000,1000,1000};

	/// <summary>
	/// C# statics outlive scene loads, so Start resets each of these.
	/// </summary>
	public static bool isTimeOver=false;
	public static bool gunIsSelected;
	public static bool isCar;
	public static bool isSniper;
	public static bool activeEnemies;
	public static bool heliIsCrashed;

	public static int enemyCounter;
	public static int policeCounter;
	public static int animalCounter;
	public static int gunSelected;

	GameObject  gameManager;
	public Camera cam;
	RaycastHit hit;
	Ray ray;
	public GameObject maincamera;
	public GameObject captureZombie;
	public GameObject alertDialoge;
	public GameObject door;
	/// <summary>
	/// Lets each scene's mid-level event, such as a respawn, door or alert, run only once.
	/// </summary>
	bool check1;
	// Update starts an end coroutine on every frame its condition holds; the first one latches this,
	// so a level ends once.
	bool isLevelEnded;

	[HideInInspector] 
	public bool canJump;

	void Start () {
		gameManager = GameObject.Find ("GameManager");
		enemyCounter = 0;
		animalCounter = 0;
		policeCounter =0;
		isCar = false;
		isSniper = false;
		heliIsCrashed = false;
		activeEnemies = false;
		gunSelected = 0;
		gunIsSelected = false;
		// A scene index above 22 throws IndexOutOfRangeException here.
		timeToCompleteLevel = timeToCompleteLevels [Application.loadedLevel];
		isTimeOver=false;
		isGamePaused = false;
		check1 =false;
		canJump = false;
	}
	IEnumerator Dai_Fail()
	{
		if (isLevelEnded) yield break;
		isLevelEnded = true;
		print ("it is called......");
		// Unlike levelComplete and levelFail, this waits 1 s and leaves the HUD and timeScale
		// alone.
		yield return new WaitForSeconds (1);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed (string.Empty);
	}

	void Update () {
		AnimalKilled.GetComponent<Text>().text = animalCounter.ToString();    
		// Scene 22 shows police kills as its score; in every other scene, one police kill fails
		// the level.
		if (Application.loadedLevel != 22) {
			if (policeCounter >= 1) {
				// Starting by name is what lets the message string reach levelFail as its
				// argument.
				StartCoroutine ("levelFail","Do Not kill the Police Man!");
			}
			// Shows the level's configured NumOfEnemies, not the live enemyCounter.
			EnemyKilled.GetComponent<Text> ().text = LevelManager.Instance.currentLevel.NumOfEnemies.ToString ();
		} else {
			EnemyKilled.GetComponent<Text> ().text = policeCounter.ToString ();
		}
		if (Application.loadedLevel == 3) {
			if(animalCounter >= 5){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 4) {
			if(enemyCounter >= 10){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 5) {
			// Scene 5: the second kill brings one extra wave, and 12 kills complete the level.
			if(enemyCounter >= 2 && check1 == false){
				check1 = true;
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);

			}
			if(enemyCounter >= 12){
				StartCoroutine ("levelComplete");
			}
		}

		else if (Application.loadedLevel == 6) {
			// Scene 6: the seventh kill allows jumping, pops the alert in (hideAlert shrinks it
			// after 3 s) and respawns enemies.
			if(enemyCounter >= 7 && check1 == false){
				check1 = true;
				canJump = true;
				iTween.ScaleTo(alertDialoge,iTween.Hash("time",0.5, "x",1, "y",1, "islocal",true,"easeType",iTween.EaseType.spring));
				StartCoroutine(hideAlert());
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);
			}
			if(enemyCounter >= 100){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 7) {
			if(animalCounter >= 6){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 8) {
			// Scene 8 fails once more than 2 enemies are dead and no "DummyPlayer"-tagged object
			// remains.
			if(enemyCounter >2 && GameObject.FindWithTag("DummyPlayer")== null){
				StartCoroutine ("levelFail","Dog is Killed!");
			}
			
			if(enemyCounter >= 25){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 9) {
		}
		
		else if (Application.loadedLevel == 10) {
			// Scene 10 only shows captureZombie at 35 kills; it has no completion rule here.
			if(enemyCounter >= 35 && check1 == false){
				check1 = true;
				captureZombie.SetActive(true);
			}

		}
		
		else if (Application.loadedLevel == 11) {
			if(enemyCounter >= 40){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 12) {
			if(enemyCounter >= 45){
				StartCoroutine ("levelComplete");
			}
		}
		
		else if (Application.loadedLevel == 13) {
		}
		
		else if (Application.loadedLevel == 14) {
			if(enemyCounter >= 10 && check1 == false){
				check1 = true;
				canJump = true;
				// Scenes 14 and 16 also swing the door open with their one-time event.
				iTween.RotateTo(door,iTween.Hash("speed",50,"y",-10, "islocal",true,"easetype",iTween.EaseType.spring));
				iTween.ScaleTo(alertDialoge,iTween.Hash("time",0.5, "x",1, "y",1, "islocal",true,"easeType",iTween.EaseType.spring));
				StartCoroutine(hideAlert());
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);
			}
		}
		else if (Application.loadedLevel == 15) {
			if(enemyCounter >= 5 && check1 == false){
				check1 = true;
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);
			}
			if(enemyCounter >= 45){
				StartCoroutine ("levelComplete");
			}
		}
		else if (Application.loadedLevel == 16) {
			if(enemyCounter >= 9 && check1 == false){
				check1 = true;
				canJump = true;
				iTween.RotateTo(door,iTween.Hash("speed",50,"y",-10, "islocal",true,"easetype",iTween.EaseType.spring));
				iTween.ScaleTo(alertDialoge,iTween.Hash("time",0.5, "x",1, "y",1, "islocal",true,"easeType",iTween.EaseType.spring));
				StartCoroutine(hideAlert());
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);
			}
		}
		else if (Application.loadedLevel == 17) {
			if(enemyCounter >= 5 && check1 == false){
				check1 = true;
				gameManager.GetComponent<EnemySpawner>().reSpawnEnemies(true);

			}
		}
		if(heliIsCrashed)
		{
			// Started every frame while the flag holds; the isLevelEnded latch keeps it to one
			// dialog.
			StartCoroutine ("Dai_Fail");
		}

		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			// On Android, the back key loads scene 1.
			Application.LoadLevel(1);
		}
		ray = cam.ScreenPointToRay ( Input.mousePosition);
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit))
		{
		}
		// Time.deltaTime is scaled, so once levelComplete or levelFail sets timeScale to 0, the
		// countdown stops too.
		if (timeToCompleteLevel >= 0 && isGamePaused == false) {
			timeToCompleteLevel-=Time.deltaTime;
		}
		if (timeToCompleteLevel < 0 && isTimeOver == false) {
			// isTimeOver makes this fire once; it does not set isLevelEnded, so an end coroutine
			// can still run afterwards.
			maincamera.GetComponent<GameDialogs> ().Dia_Success ();
			isTimeOver = true;
		}
	}

	IEnumerator Delay(float t)
	{
		yield return new WaitForSeconds (t);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_TimesUp ();
	}
	IEnumerator hideAlert()
	{
		yield return new WaitForSeconds (3);
		iTween.ScaleTo(alertDialoge,iTween.Hash("time",0.5, "x",0, "y",0, "islocal",true,"easeType",iTween.EaseType.linear));
	}
	IEnumerator levelComplete()
	{
		if (isLevelEnded) yield break;
		isLevelEnded = true;
		// Needs GameDialogs on this object as well as on the object tagged MainCamera.
		GetComponent<GameDialogs> ().heathBar.SetActive (false);
		GetComponent<GameDialogs> ().btn_Shoot.SetActive (false);
		yield return new WaitForSeconds (2.5f);
		// Freezing comes after the wait, because WaitForSeconds would never finish with timeScale
		// at 0.
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
	}
	IEnumerator levelFail(string statement)
	{
		if (isLevelEnded) yield break;
		isLevelEnded = true;
		GetComponent<GameDialogs> ().heathBar.SetActive (false);
		GetComponent<GameDialogs> ().btn_Shoot.SetActive (false);
		yield return new WaitForSeconds (2.5f);
		Time.timeScale = 0;
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed (statement);
	}
}
