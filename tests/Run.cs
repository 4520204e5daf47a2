using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// The game keeps its state in statics, as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the game through the start's own commands and scenes.</summary>
static class Run {

	public static void Commands (params string[] lines) {
		foreach (string line in lines)
			Program.Command (line);
	}

	public static GameObject Find (string name) { return GameObject.Find (name); }

	public static int Count (string name) { return Host.sceneObjects.Count (g => g.activeInHierarchy && g.name == name); }

	/// <summary>A saved game with levels up to unlocked open, and level num opened from the level selection.</summary>
	public static CustomContoller Level (int num, int unlocked = 15) {
		Program.Start ();
		PlayerPrefs.SetInt ("LevelOpen", unlocked);
		Commands ("load MissionSelection", "click Level" + num, "wait 0.1");
		return Find ("GameController").GetComponent<CustomContoller> ();
	}

	/// <summary>Level num past its mission panel: Play pressed.</summary>
	public static CustomContoller Playing (int num, int unlocked = 15) {
		CustomContoller cc = Level (num, unlocked);
		Commands ("click Play", "wait 0.1");
		return cc;
	}

	/// <summary>An arena scene of TimeController's, entered after level 1 was opened.</summary>
	public static TimeController Arena (int build) {
		Level (1);
		Commands ("load " + build, "wait 0.1");
		return Find ("Main Camera").GetComponent<TimeController> ();
	}

	public static bool Reached (GameObject g, string parameter) { return g.GetComponent<Animator> ().GetBool (parameter); }

	public static void NoException () { Assert.DoesNotContain (Host.log, line => line.Contains ("Exception")); }
}
