/*
 * Tests the main menu and level selection by calling Program.Start, which resets the game, then
 * driving it with Run's text commands ("click", "key", "wait", "load"). After each step they check
 * what the game left behind: sprite colours, the loaded scene, saved PlayerPrefs, Host's log and
 * quit flag, and object transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Run;

public class MenuTests {

	[Fact]
	public void PlayGreysItsButtonAndLoadsTheLevelSelection () {
		Program.Start ();
		Commands ("click Play");
		// The button turns grey on the click, is white again after 0.3 seconds, and the selection
		// scene is loaded after 0.6 seconds.
		Assert.Equal (Color.gray, Find ("Play").GetComponent<SpriteRenderer> ().color);
		Commands ("wait 0.3");
		Assert.Equal (Color.white, Find ("Play").GetComponent<SpriteRenderer> ().color);
		Commands ("wait 0.3");
		Assert.Equal ("MissionSelection", Application.loadedLevelName);
		NoException ();
	}

	[Fact]
	public void BackKeyOpensTheExitDialogOnAndroidOnly () {
		Program.Start ();
		Commands ("key escape");
		Assert.NotNull (Find ("ExitDialog"));
		Assert.Contains ("AdMob: interstitial shown", Host.log);
		Commands ("click No");
		Assert.Null (Find ("ExitDialog"));
		// Host.log [^1] is the newest log entry, so closing the dialog with No is the last thing
		// to request an interstitial.
		Assert.Equal ("AdMob: interstitial requested", Host.log [^1]);
		Commands ("key escape", "click Yes");
		Assert.True (Host.quit);

		Program.Start ();
		// Once the platform is switched to the editor, the same key opens no dialog.
		Host.platform = RuntimePlatform.WindowsEditor;
		Commands ("key escape");
		Assert.Null (Find ("ExitDialog"));
	}

	[Fact]
	public void MoreAndFeedbackOpenTheStoreAndTheMail () {
		Program.Start ();
		Commands ("click More", "click Feedback");
		Assert.Contains ("OpenURL market://search?q=pub:" + AdNetwork.publisher, Host.log);
		Assert.Contains ("OpenURL mailto:" + AdNetwork.feedbackMail + "?subject=Feedback", Host.log);
	}

	[Fact]
	public void SelectionUnlocksUpToTheSavedLevel () {
		Program.Start ();
		Commands ("click Play", "wait 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelOpen"));
		// With LevelOpen at 1, Level1 hides its first child and keeps its button enabled, while
		// Level2 shows its first child.
		Assert.False (Find ("Level1").transform.GetChild (0).gameObject.activeSelf);
		Assert.True (Find ("Level1").GetComponent<Button> ().enabled);
		Assert.True (Find ("Level2").transform.GetChild (0).gameObject.activeSelf);
		Commands ("click Level2", "wait 0.5");
		// Clicking the locked Level2 stays in the selection and creates no Loading object.
		Assert.Equal ("MissionSelection", Application.loadedLevelName);
		Assert.Null (Find ("Loading"));

		PlayerPrefs.SetInt ("LevelOpen", 16);
		Commands ("load MissionSelection");
		// A saved 16 reads back as 15 after the selection loads.
		Assert.Equal (15, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.True (Find ("Level15").GetComponent<Button> ().enabled);
	}

	[Fact]
	public void OpeningALevelLoadsTheGameplayForIt () {
		Program.Start ();
		PlayerPrefs.SetInt ("LevelOpen", 3);
		Commands ("load MissionSelection", "click Level3");
		Assert.Equal (3, LevelManager.Instance.currentLevel.levelNumber);
		Assert.Equal ("Find the hostage and rescue him.", LevelManager.Instance.currentLevel.MissionStatement);
		Assert.NotNull (Find ("Loading"));
		Commands ("wait 0.1");
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		NoException ();

		Commands ("load MissionSelection", "click Back", "wait 0.1");
		Assert.Equal ("MissionSelection", Application.loadedLevelName);
		Commands ("click Home", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuCubeTurnsEachFrame () {
		Program.Start ();
		Commands ("wait 0.2");
		// After 0.2 seconds the cube's yaw is 8 degrees, compared to three decimal places.
		Assert.Equal (8, Find ("MenuCube").transform.rotation.eulerAngles.y, 3);
	}
}
