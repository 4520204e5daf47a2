/*
 * Runs one gameplay scene whose setup depends on LevelManager.Instance.currentLevel: Awake picks
 * the hero, controls, sky, music, portraits and scenery for levels 1 to 15, and Start resets the
 * static flags and preloads ads. Play, called once the mission dialog is dismissed, shows the hero
 * and HUD and starts the countdown and enemy spawning. Each frame, Update refreshes the HUD,
 * checks the level's win rule and ticks the countdown. A win starts levelComplete, which may run
 * an ending video (PlayVideo, LevelVideo) and then either slides in a dialog that Skip dismisses
 * or goes straight to LevelSuccess. DisableVehControls hides the HUD and gates the countdown for
 * every end, pause and resume path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CustomContoller : MonoBehaviour
{
	/// <summary>
	/// Only Timer reads this. It splits the value into zero-padded minute and second strings and
	/// sets isFinishedLevel once it reaches zero.
	/// </summary>
	float timer= 900;//15 minutes
	public static bool isGamePaused=false;
	/// <summary>
	/// Set only by Timer, once timer is no longer positive.
	/// </summary>
	[HideInInspector]public bool isFinishedLevel=false;
	/// <summary>
	/// Static, so the value outlives a scene reload; Start clears it. Update sets it right after
	/// calling TimeOver, so the time-out screen opens once.
	/// </summary>
	public static bool isTimeOver = false;
	public GameObject totalEnemies, EnemiesKilled,timeText,mainCame, gameManager;
	[SpaceAttribute(20)]public GameObject player,controlls,healtbar,miniMap,Videos;
	public Sprite D1, D2 ,D3 ;
	public Sprite[] Faces;
	public GameObject BGSound,BGSoundSpace;
	public Material[] SkyBoxes;
	[SpaceAttribute(20)]
	public GameObject loseDialog,pauseDialog,winDialog,timeDialog,missionDailog,loading,Dailog;
	[SpaceAttribute(20)]public GameObject[] spawnPointsPlayer;
	public GameObject[] spawnPointsEnemies;
	public GameObject[] SuperHeros;
	public GameObject[] PlayerControlls;
	public GameObject[] CamCubePoints;
	public GameObject[] level1Video,level3StartVideo,level3EndVideo,level4StartVideo,level4EndVideo,level5StartVideo,level6StartVideo,level7StartVideo,level8StartVideo,level8EndVideo,
	level9StartVideo,level10StartVideo,level11StartVideo, level12StartVideo;
	/// <summary>
	/// One-shot guards. IsDone is shared by levels 2, 7, 8 and 9 for their single mid-level event.
	/// The other two stop levelComplete from replaying the ending video or dialog when it is
	/// started again.
	/// </summary>
	private bool IsDone=false,IsDailogeCame=false, IsVideoPlayed=false;
	/// <summary>
	/// True only while a timed level is in play. Play sets it, and DisableVehControls sets it again
	/// or clears it. Update's countdown runs only while it is true.
	/// </summary>
	private bool isSceneStarted=false;
	private String minsString, secString;
	private int min,sec;
	/// <summary>
	/// Seconds left, copied from the level's Time in Awake and shown each frame as a whole number.
	/// </summary>
	private float levelTime;
	public static bool timecontinue=true;
	/// <summary>
	/// Kill count, compared with the level's target every frame. It is static, so Start must reset
	/// it to 0 or a replay would begin with the previous run's kills.
	/// </summary>
	public static int enemyCounter=0;
	/// <summary>
	/// Each level branch uses the same index into SuperHeros and PlayerControlls, and hands that
	/// hero to both JoystickEvent and EnemySpawner. Changing the hero for a level means changing
	/// all four lines together.
	/// </summary>
	void Awake()
	{
		levelTime = LevelManager.Instance.currentLevel.Time;
		if (LevelManager.Instance.currentLevel.levelNumber == 1) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			Dailog.transform.GetChild (0).GetComponent<Image> ().sprite = D1;
			healtbar.GetComponent<Image> ().sprite = Faces [0];
			player = SuperHeros [0];
			controlls = PlayerControlls [0];
			spawnPointsEnemies[0].SetActive(true);
			GetComponent<JoystickEvent> ().person = SuperHeros [0];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [0];
		} else if (LevelManager.Instance.currentLevel.levelNumber == 2) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			Dailog.transform.GetChild (0).GetComponent<Image> ().sprite = D2;
			healtbar.GetComponent<Image> ().sprite = Faces [1];
			player = SuperHeros [10];
			controlls = PlayerControlls [10];
			spawnPointsEnemies[1].SetActive(true);
			GetComponent<JoystickEvent> ().person = SuperHeros [10];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [10];
			mainCame.SendMessageUpwards ("SetTar2");
		} 
		else if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [2];
			Dailog.transform.GetChild (0).GetComponent<Image> ().sprite = D3;
			player=SuperHeros[11];
			controlls= PlayerControlls[11];
			GetComponent<JoystickEvent> ().person = SuperHeros [11];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [11];
			for(int i=0;i<level3StartVideo.Length;i++){
				level3StartVideo[i].SetActive(true);
			}
			mainCame.SendMessageUpwards ("SetTar2");
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 4) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [3];
			player=SuperHeros[6];
			controlls= PlayerControlls[6];
			GetComponent<JoystickEvent> ().person = SuperHeros [6];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [6];
			spawnPointsEnemies[2].SetActive(true);
			for(int i=0;i<level4StartVideo.Length;i++){
				level4StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 5) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [4];
			gameManager.GetComponent<PoliceSpawner> ().enabled = true;
			player=SuperHeros[9];
			controlls= PlayerControlls[9];
			GetComponent<JoystickEvent> ().person = SuperHeros [9];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [9];
			for(int i=0;i<level5StartVideo.Length;i++){
				level5StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 6) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [5];
			spawnPointsEnemies[3].SetActive(true);
			gameManager.GetComponent<EnemySpawner> ().enabled = true;
			player=SuperHeros[3];
			controlls= PlayerControlls[3];
			GetComponent<JoystickEvent> ().person = SuperHeros [3];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [3];
			for(int i=0;i<level6StartVideo.Length;i++){
				level6StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 7) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [6];

			player=SuperHeros[5];
			controlls= PlayerControlls[5];
			GetComponent<JoystickEvent> ().person = SuperHeros [5];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [5];
			for(int i=0;i<level7StartVideo.Length;i++){
				level7StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 8) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [6];
			spawnPointsEnemies[4].SetActive(true);
			player=SuperHeros[5];
			controlls= PlayerControlls[5];
			GetComponent<JoystickEvent> ().person = SuperHeros [5];
			// Only level 8 moves the hero to a different player spawn point before play.
			player.transform.position = spawnPointsPlayer[1].transform.position; 
			player.transform.rotation  = spawnPointsPlayer[1].transform.rotation;
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [5];
			for(int i=0;i<level8StartVideo.Length;i++){
				level8StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 9) {
			RenderSettings.skybox  = SkyBoxes[0];
			BGSound.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [7];
			spawnPointsEnemies[5].SetActive(true);
			player=SuperHeros[8];
			controlls= PlayerControlls[8];
			GetComponent<JoystickEvent> ().person = SuperHeros [8];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [8];
			// Starts all entries except the last two. With three entries, only index 0 starts
			// here; Play turns on index 1, and reaching the kill target in Update turns on index
			// 2.
			for(int i=0;i<level9StartVideo.Length - 2;i++){
				level9StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 10) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [8];
			RenderSettings.fog = true;
			spawnPointsPlayer[2].SetActive(true);
			spawnPointsEnemies[6].SetActive(true);
			player=SuperHeros[2];
			controlls= PlayerControlls[2];
			GetComponent<JoystickEvent> ().person = SuperHeros [2];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [2];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 11) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [9];
			RenderSettings.fog = true;
			spawnPointsEnemies[7].SetActive(true);
			player=SuperHeros[4];
			controlls= PlayerControlls[4];
			GetComponent<JoystickEvent> ().person = SuperHeros [4];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [4];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 12) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [5];
			RenderSettings.fog = true;
			spawnPointsEnemies[5].SetActive(true);
			player=SuperHeros[3];
			controlls= PlayerControlls[3];
			GetComponent<JoystickEvent> ().person = SuperHeros [3];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [3];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 13) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [0];
			RenderSettings.fog = true;
			spawnPointsEnemies[7].SetActive(true);
			spawnPointsPlayer[3].SetActive(true);
			player=SuperHeros[0];
			controlls= PlayerControlls[0];
			GetComponent<JoystickEvent> ().person = SuperHeros [0];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [0];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 14) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [1];
			RenderSettings.fog = true;
			spawnPointsEnemies[7].SetActive(true);
			// Places this object at a player spawn point now; Play activates it later for levels
			// 12 and 14.
			level12StartVideo[0].transform.position = spawnPointsPlayer[4].transform.position;
			player=SuperHeros[10];
			controlls= PlayerControlls[10];
			GetComponent<JoystickEvent> ().person = SuperHeros [10];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [10];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 15) {
			RenderSettings.skybox  = SkyBoxes[1];
			BGSoundSpace.SetActive (true);
			healtbar.GetComponent<Image> ().sprite = Faces [10];
			RenderSettings.fog = true;
			spawnPointsEnemies[4].SetActive(true);
			level11StartVideo[0].transform.position = spawnPointsPlayer[5].transform.position;
			player=SuperHeros[1];
			controlls= PlayerControlls[1];
			GetComponent<JoystickEvent> ().person = SuperHeros [1];
			gameManager.GetComponent<EnemySpawner> ().Player = SuperHeros [1];
			for(int i=0;i<level10StartVideo.Length;i++){
				level10StartVideo[i].SetActive(true);
			}
		}
		// Runs after the branches, so the minimap follows whichever hero was chosen.
		miniMap.GetComponent<MapCanvasController> ().playerTransform = player.transform;
		// A previous scene may have ended with the time scale at 0 or near 0 (win, loss, pause),
		// so it is restored here.
		Time.timeScale = 1;
	}
	/// <summary>
	/// Statics keep their values across scene loads, so each one is reset here for a fresh run.
	/// </summary>
	void Start () {
		// Both interstitials are requested now, so PauseGame and the end screens can show them
		// later.
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		GoogleMobileAdsDemoScript.RequestInterstitial();
		isTimeOver = false;
		isGamePaused = false;
		isSceneStarted = false;
		IsDailogeCame = false;
		IsVideoPlayed = false;
		IsDone=false;
		isFlying = false;
		enemyCounter=0;
		timecontinue = true;
		totalEnemies.GetComponent<Text> ().text = "/ "+ LevelManager.Instance.currentLevel.NumOfEnemies.ToString();
		// SendMessageUpwards calls the named method on mainCame and on any of its parents that has
		// it. Only levels 5, 6 and 9 send a message here.
		if (LevelManager.Instance.currentLevel.levelNumber == 5) {
			mainCame.SendMessageUpwards ("SetTar5");
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 6) {
			mainCame.SendMessageUpwards ("SetTar6");
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 9) {
			mainCame.SendMessageUpwards ("SetTar9");
		}
	}
	void Update () {
		timeText.GetComponent<Text> ().text = ((int)levelTime).ToString();
		EnemiesKilled.GetComponent<Text> ().text = enemyCounter.ToString();

		// Landing check for levels where the hero can fly. Below a local height of 1.5, the ground
		// control layout returns (children 0 and 3 on, child 2 off), which reverses Fly and
		// SuperFly. This runs every frame while grounded, but the isFlying guard means the Idle
		// animation and the hiding of the nested effect objects happen only once per landing.
		if (LevelManager.Instance.currentLevel.levelNumber == 6 || LevelManager.Instance.currentLevel.levelNumber == 12) {
			if (player != null) {
				if (player.transform.localPosition.y < 1.5f) {
					print ("Landing");
					controlls.transform.GetChild (0).gameObject.SetActive (true);
					controlls.transform.GetChild (2).gameObject.SetActive (false);
					controlls.transform.GetChild (3).gameObject.SetActive (true);
					if (isFlying) {
						isFlying = false;
						player.GetComponent<Animator> ().Play ("Idle");
						player.transform.GetChild (1).GetChild (2).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
						player.transform.GetChild (1).GetChild (2).GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
						player.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
						player.transform.GetChild (1).GetChild (1).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);

					}
				} 
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 15) {
			if (player != null) {
				if (player.transform.localPosition.y < 1.5f) {
					print ("Landing");
					controlls.transform.GetChild (0).gameObject.SetActive (true);
					controlls.transform.GetChild (2).gameObject.SetActive (false);
					controlls.transform.GetChild (3).gameObject.SetActive (true);
					if (isFlying) {
						isFlying = false;
						player.GetComponent<Animator> ().Play ("Idle");
					}
				} 
			}
		}
		// For these levels, the only win rule is reaching the kill target. levelComplete is
		// started again on every frame while the condition holds, so its guard flags keep the
		// video and dialog from repeating.
		if (LevelManager.Instance.currentLevel.levelNumber == 1 || LevelManager.Instance.currentLevel.levelNumber == 4 || LevelManager.Instance.currentLevel.levelNumber == 5 || LevelManager.Instance.currentLevel.levelNumber == 6 ||
			LevelManager.Instance.currentLevel.levelNumber == 10 || LevelManager.Instance.currentLevel.levelNumber == 11 || LevelManager.Instance.currentLevel.levelNumber == 12 || LevelManager.Instance.currentLevel.levelNumber == 13
			|| LevelManager.Instance.currentLevel.levelNumber == 14 || LevelManager.Instance.currentLevel.levelNumber == 15) {
			if (enemyCounter >= LevelManager.Instance.currentLevel.NumOfEnemies) {
				StartCoroutine ("levelComplete");
			}
		} else if (LevelManager.Instance.currentLevel.levelNumber == 2) {
			if (player != null) {
				// Entering the house triggers exactly one enemy respawn; IsDone blocks any more.
				if (player.GetComponent<PlayerDeath> ().isEnteredInHouse && !IsDone) {
					IsDone = true;
					gameManager.GetComponent<EnemySpawner> ().reSpawnEnemies (true);
				}
			}
			if (enemyCounter >= LevelManager.Instance.currentLevel.NumOfEnemies) {
				StartCoroutine ("levelComplete");
			}
		} else if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			if (player != null) {
				if (player.GetComponent<PlayerDeath> ().isRescued) {
					StartCoroutine ("levelComplete");
				}
			}
		}else if (LevelManager.Instance.currentLevel.levelNumber == 7) {
			if (enemyCounter == 1 && !IsDone) {
				IsDone = true;
				for(int i=0;i<level7StartVideo.Length - 1;i++){
					if(level7StartVideo[i]){
						level7StartVideo [i].GetComponent<Shooter> ().castleStoppingDistance = 50;
					}
				}
			}
			// The rescue completes the level once five or more enemies are killed.
			if (enemyCounter >= 5) {
				// Reads player without a null check, unlike levels 2, 3 and 9.
				if (player.GetComponent<PlayerDeath> ().isRescued) {
					StartCoroutine ("levelComplete");
				}
			}
		}else if (LevelManager.Instance.currentLevel.levelNumber == 8) {
			// At four kills, enemies respawn once.
			if (enemyCounter >= 4 && !IsDone ) {
				IsDone = true;
				gameManager.GetComponent<EnemySpawner> ().reSpawnEnemies (true);
			}
			// For level 8, levelComplete starts when the PlayerHealthSystem on gameManager reports
			// isDead.
			if (gameManager.GetComponent<PlayerHealthSystem> ().isDead) {
				StartCoroutine ("levelComplete");
			}
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 9) {
			// Reaching the kill target reveals the third object and its map marker once. The level
			// then ends only when the hero reports isRescued.
			if (enemyCounter >= LevelManager.Instance.currentLevel.NumOfEnemies && !IsDone ) {
				IsDone = true;
				level9StartVideo[2].SetActive(true);
				level9StartVideo [2].GetComponent<MapMarker> ().isActive = true;
			}
			if (player != null) {
				if (player.GetComponent<PlayerDeath> ().isRescued) {
					StartCoroutine ("levelComplete");
				}
			}
		}/*Timer Start*/
		// The countdown runs only after Play sets isSceneStarted, which happens only for levels
		// with isEnableTime. It holds while paused, and DisableVehControls clears isSceneStarted
		// when it hides the HUD.
		if (isSceneStarted) {
			if (!isGamePaused) {
				// The >= 0 test stops the subtraction once time runs out. levelTime can therefore
				// go only slightly below zero, by at most one frame's deltaTime.
				if (levelTime >= 0)
					levelTime -= Time.deltaTime;
			}
		}
		if (levelTime < 0 && !isTimeOver) {
			TimeOver ();
			isTimeOver = true;
		}
	}

	/// <summary>
	/// Example: timer 65 gives min 1 and sec 5, shown as "01" and "05"; timer 900 gives "15" and
	/// "00".
	/// </summary>
	private void Timer(){
		if (timer > 0) {
			min = (int)timer / 60;
			sec = (int)timer % 60;
			minsString = "" + min;
			secString = "" + sec;
			if (sec < 10) {
				secString = "0" + secString;
			}
			if (min < 10) {
				minsString = "0" + minsString;
			}
		} else {
			isFinishedLevel = true;
		}
	}
	/// <summary>
	/// Stops the game, shows the time-out dialog and hides the HUD. Setting isGamePaused also keeps
	/// the countdown from running again.
	/// </summary>
	public void TimeOver ()
	{
		GoogleMobileAdsDemoScript.ShowInterstitial();
		Time.timeScale = 0;
		isGamePaused=true;
		timeDialog.SetActive (true);
		DisableVehControls (false);
	}	
	public void LevelSuccess ()
	{
		GoogleMobileAdsDemoScript.ShowInterstitial();
		// Adds the level's coin reward to the saved cash.
		PlayerPrefs.SetInt ("myCash", PlayerPrefs.GetInt ("myCash") + LevelManager.Instance.currentLevel.CoinsOnComplete);
		// Progress only goes up. If LevelOpen is 5 and level 3 is won, 4 < 5 is false, so the
		// value stays 5.
		if (PlayerPrefs.GetInt ("LevelOpen") < LevelManager.Instance.currentLevel.levelNumber + 1) {
			PlayerPrefs.SetInt ("LevelOpen", LevelManager.Instance.currentLevel.levelNumber + 1);
		}
		Time.timeScale = 0;
		isGamePaused=true;
		winDialog.SetActive (true);

		DisableVehControls (false);
	}

	/// <summary>
	/// The ending runs in steps. If the level ends with a video, the HUD is hidden, the video
	/// starts after 0.3 seconds, and the coroutine then waits endVideoTime seconds. A dialog level
	/// then bounces Dailog to local x 0 and waits for the player to call Skip. Any other level
	/// waits 2 seconds and calls LevelSuccess.
	/// </summary>
	IEnumerator levelComplete(){
		yield return new WaitForSeconds (0);
			if (LevelManager.Instance.currentLevel.willEndWithVideo) {
			DisableVehControls (false);
			yield return new WaitForSeconds (0.3f);
				if (!IsVideoPlayed) {
					IsVideoPlayed = true;
					PlayVideo ();
				}
				yield return new WaitForSeconds (LevelManager.Instance.currentLevel.endVideoTime);
			}
			if (LevelManager.Instance.currentLevel.willEndWithDailog) {
			DisableVehControls (false);
				if (!IsDailogeCame) {
					IsDailogeCame = true;
					iTween.MoveTo (Dailog, iTween.Hash ("x", 0, "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
				}
			} else {
				yield return new WaitForSeconds (2);
				LevelSuccess ();
			}
	}
	/// <summary>
	/// loseStatement is written into the first child's Text before the dialog is shown.
	/// </summary>
	public void LevelFailed (string loseStatement)
	{
		GoogleMobileAdsDemoScript.ShowInterstitial();
		loseDialog.transform.GetChild (0).GetComponent<Text>().text = loseStatement;
		loseDialog.SetActive (true);
		DisableVehControls (false);

		isGamePaused = true;
		Time.timeScale=0;
	}
	public void PauseGame(){
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		// The time scale is set near zero rather than to 0, so scaled time still moves, though by
		// a negligible amount.
		Time.timeScale = 0.000001f;
		pauseDialog.SetActive (true);
		DisableVehControls (false);
		isGamePaused=true;
	}
	/// <summary>
	/// Besides hiding the HUD, false stops the countdown; true, from ResumeGame, lets a timed level
	/// count down again.
	/// </summary>
	public void DisableVehControls(bool a){
		// This flag reads ANDed with isEnableTime, so resuming never starts a countdown in an
		// untimed level.
		isSceneStarted = a && LevelManager.Instance.currentLevel.isEnableTime;
		controlls.SetActive (a);	
		healtbar.SetActive (a);	
		// The minimap's images are turned off rather than its GameObject, which matches how Play
		// turns them back on.
		miniMap.GetComponent<Image> ().enabled = a;
		miniMap.transform.GetChild (0).GetComponent<Image> ().enabled = a;
		miniMap.transform.GetChild (1).GetComponent<Image> ().enabled = a;
		miniMap.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = a;
	}
	/// <summary>
	/// The wiring in Awake must already be done, since this shows player and controlls and points
	/// the camera at the player's third child. The countdown and the enemy spawner start only if
	/// the level has time enabled or a non-zero enemy count, and each also shows its HUD child of
	/// healtbar.
	/// </summary>
	public void Play(){
		if(LevelManager.Instance.currentLevel.isPlayerHelper){
			gameManager.GetComponent<PlayerSpawner> ().enabled = true;
		}
		if (LevelManager.Instance.currentLevel.willStartWithVideo) {
			Videos.SetActive (false);
		}
		player.SetActive (true);
		AudioListener.volume = 1;
		missionDailog.SetActive (false);
		healtbar.SetActive (true);
		controlls.SetActive (true);
		mainCame.SendMessageUpwards ("SetTar",player.transform.GetChild(2));
		if (LevelManager.Instance.currentLevel.isEnableTime) {
			healtbar.transform.GetChild (2).gameObject.SetActive (true);
			isSceneStarted = true;
		}
		if (LevelManager.Instance.currentLevel.NumOfEnemies > 0) {
			healtbar.transform.GetChild (1).gameObject.SetActive (true); 
			gameManager.GetComponent<EnemySpawner> ().enabled = true;
		}
		miniMap.GetComponent<Image> ().enabled = true;
		miniMap.transform.GetChild (0).GetComponent<Image> ().enabled = true;
		miniMap.transform.GetChild (1).GetComponent<Image> ().enabled = true;
		miniMap.transform.GetChild (0).GetChild (1).GetComponent<Image> ().enabled = true;
		// These steps reveal each level's objective objects or markers, which Awake placed but
		// left inactive or unmarked.
		if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			level3StartVideo[0].GetComponent<MapMarker>().isActive = true;
		} else if (LevelManager.Instance.currentLevel.levelNumber == 5) {
			level5StartVideo[0].GetComponent<MapMarker>().isActive = true;
		}else if (LevelManager.Instance.currentLevel.levelNumber == 9) {
			level9StartVideo[1].SetActive(true);
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 11 || LevelManager.Instance.currentLevel.levelNumber == 15) {
			level11StartVideo[0].SetActive(true);
		}
		else if (LevelManager.Instance.currentLevel.levelNumber == 12 || LevelManager.Instance.currentLevel.levelNumber == 14) {
			level12StartVideo[0].SetActive(true);
		}
	}
	/// <summary>
	/// Slides the dialog off to local x -810 over 1.5 seconds. When the tween ends, iTween calls
	/// Skiped on this object, which finishes the level through LevelSuccess.
	/// </summary>
	public void Skip()
	{
		iTween.MoveTo (Dailog, iTween.Hash ("x", -810 , "time", 1.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncompletetarget",gameObject,"oncomplete", "Skiped"));
	}
	public void ResumeGame(){
		Time.timeScale = 1;
		isGamePaused = false;
		pauseDialog.SetActive(false);
		DisableVehControls (true);
	}
	public void Replay(){
		// Reloads the current scene. Start then resets the statics.
		Application.LoadLevel(Application.loadedLevel);
		isGamePaused=false;
		loading.SetActive (true);
	}
	public void NextLevel(){
		isGamePaused=false;
		// Loads build index 1 no matter which scene is running now.
		Application.LoadLevel(1);
	}
	public void Home(){
		isGamePaused=false;
		Application.LoadLevel("MainMenu");
	}
	public static bool isFlying = false;
	/// <summary>
	/// Lifts the hero 10 units, turns on two nested child objects and switches to the flying
	/// control layout. Update's landing check undoes the layout once the hero is back below height
	/// 1.5.
	/// </summary>
	public void Fly(){
		isFlying = true;
		player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y+10, player.transform.position.z);
		player.transform.GetChild (1).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (true);
		player.transform.GetChild (1).GetChild (1).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (true);
		controlls.transform.GetChild (0).gameObject.SetActive (false);
		controlls.transform.GetChild (2).gameObject.SetActive (true);
		controlls.transform.GetChild (3).gameObject.SetActive (false);
	}
	/// <summary>
	/// Same lift and control switch as Fly, without the nested child objects.
	/// </summary>
	public void SuperFly(){
		isFlying = true;
		player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y+10, player.transform.position.z);
		controlls.transform.GetChild (0).gameObject.SetActive (false);
		controlls.transform.GetChild (2).gameObject.SetActive (true);
		controlls.transform.GetChild (3).gameObject.SetActive (false);
	}
	/// <summary>
	/// Only levels 1, 3, 4 and 8 have an ending here. The first three hide the hero and show the
	/// end-video objects, while level 8 hides one start object. Each then points the camera at its
	/// scene and runs LevelVideo for the timed steps.
	/// </summary>
	public void PlayVideo(){
		if (LevelManager.Instance.currentLevel.levelNumber == 1) {
			player.SetActive (false);
			for (int i = 0; i < level1Video.Length; i++) {
				level1Video[i].SetActive (true);
			}
			mainCame.SendMessageUpwards ("SetTar1");
			StartCoroutine (LevelVideo ());
		} else if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			player.SetActive (false);
			for (int i = 0; i < level3EndVideo.Length; i++) {
				level3EndVideo[i].SetActive (true);
			}
			mainCame.SendMessageUpwards ("SetTar3");
			StartCoroutine (LevelVideo ());
		}else if (LevelManager.Instance.currentLevel.levelNumber == 4) {
			player.SetActive (false);
			for (int i = 0; i < level4EndVideo.Length; i++) {
				level4EndVideo[i].SetActive (true);
			}
			mainCame.SendMessageUpwards ("SetTar4");
			StartCoroutine (LevelVideo ());
		}else if (LevelManager.Instance.currentLevel.levelNumber == 8) {
			level8StartVideo[1].SetActive(false);

			for (int i = 0; i < level8EndVideo.Length; i++) {
				level8EndVideo[i].SetActive (true);
			}
			mainCame.SendMessageUpwards ("SetTar8");
			StartCoroutine (LevelVideo ());

		}
	}
	IEnumerator LevelVideo(){
		yield return new WaitForSeconds (0);
		if (LevelManager.Instance.currentLevel.levelNumber == 1) {
			yield return new WaitForSeconds (6);
			// After six seconds, two deeply nested children of the first object are hidden, and
			// then every animator gets isReachd.
			level1Video [0].transform.GetChild (1).GetChild (2).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
			level1Video [0].transform.GetChild (1).GetChild (2).GetChild (0).GetChild (0).GetChild (2).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.SetActive (false);
			for (int i = 0; i < level1Video.Length; i++) {
				level1Video[i].GetComponent<Animator>().SetBool("isReachd",true);
			}
		} else if (LevelManager.Instance.currentLevel.levelNumber == 3) {
			yield return new WaitForSeconds (6);
			level3EndVideo[1].GetComponent<Animator> ().SetBool ("isReachd",true);
		}else if (LevelManager.Instance.currentLevel.levelNumber == 4) {
			yield return new WaitForSeconds (3);
			level4EndVideo[0].GetComponent<Animator> ().SetBool ("isReachd",true);
			yield return new WaitForSeconds (0.5f);
			// The object is reparented under level4StartVideo[1]. MoveTowards then moves it once
			// by at most 4 units toward that target, without animating it. It is destroyed 1.5
			// seconds later.
			level4EndVideo[1].transform.parent = level4StartVideo[1].transform;
			level4EndVideo[1].transform.position = Vector3.MoveTowards(level4EndVideo[1].transform.position, level4StartVideo[1].transform.position, 4f);
			yield return new WaitForSeconds (1.5f);
			Destroy(level4EndVideo[1]);
			level4StartVideo[0].GetComponent<Animator>().SetBool("isActive",true);
		}
	}
	/// <summary>
	/// Reached from Skip's tween callback. It waits one frame and then runs LevelSuccess.
	/// </summary>
	IEnumerator Skiped(){
		yield return new WaitForSeconds (0);
		LevelSuccess ();
	}
}
