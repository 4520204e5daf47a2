/*
 * Checks the story levels run by CustomContoller. Level opens level n before its Play button, and
 * Playing opens a level with its HUD up. Both return the controller, whose picked hero, camera,
 * minimap and timer the tests compare with the scene. Commands then advance scaled time, click
 * buttons by name, send messages, and set static flags such as enemyCounter, PlayerDeath.isRescued
 * and PlayerHealthSystem.isDead. Wins are read from WinDialog, Time.timeScale and the LevelOpen
 * and myCash PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Run;

public class LevelTests {

	/// <summary>
	/// Throws if no object has that name, since Find's result is used directly.
	/// </summary>
	static string Text (string name) { return Find (name).GetComponent<Text> ().text; }

	[Fact]
	public void SetUpPicksTheLevelsHeroAndWorld () {
		CustomContoller cc = Level (10);
		// Level 10 picks index 2 of SuperHeros and PlayerControlls, Faces[8] and SkyBoxes[1], and
		// the same hero must reach the joystick, the spawner and the minimap.
		GameObject hero = cc.SuperHeros [2];
		Assert.Same (hero, cc.player);
		Assert.Same (cc.PlayerControlls [2], cc.controlls);
		Assert.Same (hero, cc.GetComponent<JoystickEvent> ().person);
		Assert.Same (hero, cc.gameManager.GetComponent<EnemySpawner> ().Player);
		Assert.Same (hero.transform, cc.miniMap.GetComponent<MapCanvasController> ().playerTransform);
		Assert.Same (cc.Faces [8], cc.healtbar.GetComponent<Image> ().sprite);
		Assert.Same (cc.SkyBoxes [1], RenderSettings.skybox);
		Assert.True (RenderSettings.fog);
		Assert.NotNull (Find ("BGSoundSpace"));
		Assert.NotNull (Find ("EnemySpawns6"));
		Assert.Equal ("/ 10", cc.totalEnemies.GetComponent<Text> ().text);
		NoException ();
	}

	[Fact]
	public void IntroOpensTheMissionPanel () {
		Level (4);
		Commands ("wait 1.5");
		// The panel is still at scale 0 after 1.5 seconds and is fully open by 3.1.
		Assert.Equal (0, Find ("MissionPanel").transform.localScale.x);
		Commands ("wait 1.6");
		Assert.Equal (1, Find ("MissionPanel").transform.localScale.x);
		Assert.Equal ("Defeat 6 enemies within 90 seconds.", Text ("Mission"));
	}

	[Fact]
	public void IntroDialogSlidesInAndContinueOpensThePanel () {
		Level (1);
		Commands ("wait 3.6");
		Assert.Equal (0, Find ("Dialog").transform.localPosition.x);
		Assert.Equal (0, Find ("MissionPanel").transform.localScale.x);
		Commands ("click Continue", "wait 2.5");
		// Continue slides the dialog from 0 out to x -810 and opens the panel within 2.5 seconds.
		Assert.Equal (-810, Find ("Dialog").transform.localPosition.x);
		Assert.Equal (1, Find ("MissionPanel").transform.localScale.x);
		Assert.Equal ("Defeat 5 enemies in the city.", Text ("Mission"));
		NoException ();
	}

	[Fact]
	public void SkipBeforeTheWaitOpensThePanelOnce () {
		Level (4);
		Commands ("click SkipIntro", "wait 1");
		Assert.Null (Find ("SkipIntro"));
		Assert.Equal (1, Find ("MissionPanel").transform.localScale.x);
		Assert.Equal ("Defeat 6 enemies within 90 seconds.", Text ("Mission"));
		Commands ("wait 1.1");
		// The stub iTween destroys itself when done, and GetComponent skips destroyed components,
		// so a live one here would mean the intro's own open was still queued.
		Assert.Null (Find ("MissionPanel").GetComponent<iTween> ());
	}

	[Fact]
	public void LevelTwoShowsItsIntroUntilPlay () {
		Level (2);
		Assert.NotNull (Find ("Level2Intro0"));
		Assert.NotNull (Find ("Level2Intro1"));
		Commands ("click Play", "wait 0.1");
		Assert.Null (Find ("Videos"));
	}

	[Fact]
	public void PlayShowsTheHeroAndStartsTheLevel () {
		CustomContoller cc = Playing (4);
		Assert.NotNull (Find ("Hero6"));
		Assert.NotNull (Find ("Controls6"));
		Assert.NotNull (Find ("HUD"));
		Assert.Null (Find ("MissionPanel"));
		Assert.True (cc.miniMap.GetComponent<Image> ().enabled);
		// The camera follows the hero's child at index 2, not the hero itself.
		Assert.Same (Find ("Hero6").transform.GetChild (2), cc.mainCame.GetComponent<CameraFollow> ().target);
		Assert.NotNull (Find ("Timer"));
		Commands ("wait 2");
		Assert.Equal ("87", Text ("Time"));
		Assert.Equal (3, Count ("Enemy(Clone)"));
		NoException ();

		Playing (11);
		Assert.Equal (2, Count ("Helper(Clone)"));
		// Level 11 spawns helpers and has no Timer object.
		Assert.Null (Find ("Timer"));
		Playing (5);
		Assert.Equal (2, Count ("Police(Clone)"));
	}

	[Fact]
	public void KillQuotaWinsAndUnlocksTheNextLevel () {
		Playing (12, 12);
		Commands ("set CustomContoller.enemyCounter 9", "wait 3");
		Assert.Null (Find ("WinDialog"));
		Commands ("set CustomContoller.enemyCounter 10", "wait 2.1");
		Assert.NotNull (Find ("WinDialog"));
		Assert.Equal (0, Time.timeScale);
		// Winning level 12 opens level 13 and pays 400.
		Assert.Equal (13, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (400, PlayerPrefs.GetInt ("myCash"));

		Commands ("click NextLevel", "wait 0.1", "click Level12", "wait 0.1", "click Play", "set CustomContoller.enemyCounter 10", "wait 2.2");
		Assert.NotNull (Find ("WinDialog"));
		// Winning level 12 again leaves LevelOpen at 13 but adds another 400, giving 800.
		Assert.Equal (13, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (800, PlayerPrefs.GetInt ("myCash"));
	}

	[Fact]
	public void EndDialogSlidesInAndSkipWins () {
		Playing (5);
		Commands ("set CustomContoller.enemyCounter 5", "wait 1.7");
		Assert.Equal (0, Find ("Dialog").transform.localPosition.x);
		// The HUD goes as the end dialog slides in. The win waits for Skip, not for time: three
		// more seconds still show no WinDialog.
		Assert.Null (Find ("HUD"));
		Commands ("wait 3");
		Assert.Null (Find ("WinDialog"));
		Commands ("click Skip", "wait 1.6");
		Assert.Equal (-810, Find ("Dialog").transform.localPosition.x);
		Assert.NotNull (Find ("WinDialog"));
		NoException ();
	}

	[Theory]
	[InlineData (1, "set CustomContoller.enemyCounter 5", "Level1End0", 10)]
	[InlineData (3, "set PlayerDeath.isRescued true", "Level3End1", 10)]
	[InlineData (8, "set PlayerHealthSystem.isDead true", "Level8End0", 7)]
	public void EndCutscenePlaysBeforeTheWin (int level, string win, string cutscene, float untilWin) {
		CustomContoller cc = Playing (level);
		Commands (win, "wait 0.5");
		Assert.NotNull (Find (cutscene));
		Assert.Same (Find (cutscene).transform, cc.mainCame.GetComponent<CameraFollow> ().target);
		// The hero object stays active only on level 8; the other two levels hide it while the
		// cutscene plays.
		Assert.Equal (level == 8, cc.player.activeSelf);
		Assert.Null (Find ("WinDialog"));
		Commands ("wait " + untilWin);
		Assert.NotNull (Find ("WinDialog"));
		NoException ();
	}

	[Fact]
	public void LevelOneAndFourCutscenesReachTheirMarks () {
		Playing (1);
		Commands ("set CustomContoller.enemyCounter 5", "wait 6.5");
		Assert.True (Reached (Find ("Level1End0"), "isReachd") && Reached (Find ("Level1End1"), "isReachd"));

		CustomContoller cc = Playing (4);
		GameObject car = cc.level4EndVideo [1];
		Commands ("set CustomContoller.enemyCounter 6", "wait 3.5");
		Assert.True (Reached (cc.level4EndVideo [0], "isReachd"));
		Commands ("wait 0.5");
		Assert.Same (cc.level4StartVideo [1].transform, car.transform.parent);
		// The expected distance is √800 − 4 ≈ 24.284, that is the car has closed 4 units of the
		// 28.284 between those two points, checked to three places.
		Assert.Equal (Vector3.Distance (new Vector3 (0, 0, 20), new Vector3 (20, 0, 0)) - 4, Vector3.Distance (car.transform.position, new Vector3 (20, 0, 0)), 3);
		Commands ("wait 1.5");
		// The stub's == treats a destroyed object as null, so this checks that the car was
		// destroyed.
		Assert.True (car == null);
		Assert.True (Reached (cc.level4StartVideo [0], "isActive"));
	}

	[Fact]
	public void HouseRescueAndBossLevelsWinByTheirRules () {
		Playing (2);
		Commands ("wait 3");
		Assert.Equal (3, Count ("Enemy(Clone)"));
		Commands ("set PlayerDeath.isEnteredInHouse true", "wait 5");
		// Entering the house takes the enemy count from 3 to 6.
		Assert.Equal (6, Count ("Enemy(Clone)"));
		Commands ("set CustomContoller.enemyCounter 6", "wait 2.1");
		Assert.NotNull (Find ("WinDialog"));

		Playing (9);
		Commands ("set CustomContoller.enemyCounter 6", "wait 0.1");
		// Six kills on level 9 turn on the map marker of Level9Start2 before the rescue wins.
		Assert.True (Find ("Level9Start2").GetComponent<MapMarker> ().isActive);
		Commands ("set PlayerDeath.isRescued true", "wait 2.1");
		Assert.NotNull (Find ("WinDialog"));

		Playing (8);
		Commands ("wait 5", "set CustomContoller.enemyCounter 4", "wait 5");
		Assert.Equal (8, Count ("Enemy(Clone)"));
	}

	[Fact]
	public void LevelSevenWinsOnARescueAfterFiveKills () {
		CustomContoller cc = Playing (7);
		Commands ("set CustomContoller.enemyCounter 1", "wait 0.1");
		// After the first kill, the level 7 shooter's castleStoppingDistance reads 50.
		Assert.Equal (50, cc.level7StartVideo [0].GetComponent<Shooter> ().castleStoppingDistance);
		Commands ("set PlayerDeath.isRescued true", "wait 3");
		// A rescue with only one kill does not win; the count must reach 6 first.
		Assert.Null (Find ("WinDialog"));
		Commands ("set CustomContoller.enemyCounter 6", "wait 2.1");
		Assert.NotNull (Find ("WinDialog"));
	}

	[Fact]
	public void TimerRunsOutIntoTheTimeDialog () {
		Playing (4);
		Commands ("wait 89");
		// Nothing at 89 seconds, the dialog by 90.1, and the game frozen at timeScale 0.
		Assert.Null (Find ("TimeDialog"));
		Commands ("wait 1.1");
		Assert.NotNull (Find ("TimeDialog"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelFailedShowsTheReasonAndStops () {
		Playing (3);
		// The words after the message name arrive as the reason text shown in Reason.
		Commands ("send GameController LevelFailed The hostage was lost");
		Assert.Equal ("The hostage was lost", Text ("Reason"));
		Assert.Equal (0, Time.timeScale);
		Assert.Null (Find ("HUD"));
	}

	[Fact]
	public void PauseStopsAndResumeGoesOnCountingDown () {
		CustomContoller cc = Playing (4);
		Commands ("click Pause");
		Assert.NotNull (Find ("PauseDialog"));
		Assert.Null (Find ("Controls6"));
		// Paused time is only checked as near zero, not as exactly zero.
		Assert.True (Time.timeScale < 0.001f);
		Commands ("wait 10", "click Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (Find ("Controls6"));
		// The 10 paused seconds do not count: 91 seconds after Resume still pass the 90-second
		// limit.
		Commands ("wait 91");
		Assert.NotNull (Find ("TimeDialog"));

		cc = Playing (12);
		Commands ("click Pause", "click Resume", "wait 1");
		// On level 12 the Time text still reads 0 a second after Resume.
		Assert.Equal ("0", cc.timeText.GetComponent<Text> ().text);
	}

	[Fact]
	public void WinDialogButtonsLeaveTheLevel () {
		Playing (12);
		Commands ("set CustomContoller.enemyCounter 10", "wait 2.1", "click Replay");
		Assert.NotNull (Find ("Loading"));
		Commands ("wait 0.1");
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		// Replay reloads GamePlay with the static enemyCounter back at 0 and time running.
		Assert.Equal (0, CustomContoller.enemyCounter);
		Assert.Equal (1, Time.timeScale);
		Commands ("click Play", "set CustomContoller.enemyCounter 10", "wait 2.1", "click Home", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FlyLiftsTheHeroAndLandingRestoresTheControls () {
		CustomContoller cc = Playing (6);
		Transform hero = cc.player.transform;
		Commands ("click Fly", "wait 0.1");
		Assert.Equal (10, hero.position.y);
		// Flying turns on the hero's descendant along child indexes 1, 0, 0, 0, 1 and swaps
		// Joystick for FlightStick.
		Assert.True (hero.GetChild (1).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.activeSelf);
		Assert.Null (Find ("Joystick"));
		Assert.NotNull (Find ("FlightStick"));
		// Setting the hero down at y 1 counts as a landing, which restores Joystick and returns
		// the Animator to Idle.
		Commands ("set Hero3/Transform.position 0,1,0", "wait 0.1");
		Assert.NotNull (Find ("Joystick"));
		Assert.Null (Find ("FlightStick"));
		Assert.True (cc.player.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Idle"));
		Assert.False (hero.GetChild (1).GetChild (0).GetChild (0).GetChild (0).GetChild (1).gameObject.activeSelf);

		Playing (15);
		Commands ("click SuperFly", "wait 0.1");
		Assert.NotNull (Find ("FlightStick"));
		// On level 15 the hero is Hero1, and SuperFly lands the same way.
		Commands ("set Hero1/Transform.position 0,1,0", "wait 0.1");
		Assert.Null (Find ("FlightStick"));
		NoException ();
	}
}
