/*
 * Drives numbered arena scenes through Run's helpers: Arena opens one, and Commands sets static
 * TimeController fields, waits scaled seconds, or asks for gizmos. Each test then checks dialogs
 * and objects found by name, Time.timeScale, transforms, or the host's log.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Run;

public class ArenaTests {

	/// <summary>
	/// Needs FailedDialog to be up; the reason text sits on its child at index 0.
	/// </summary>
	static string Reason () { return Find ("FailedDialog").transform.GetChild (0).GetComponent<Text> ().text; }

	[Fact]
	public void KillQuotaWinsAfterTheDelay () {
		Arena (4);
		Commands ("set TimeController.enemyCounter 10", "wait 0.1");
		// Reaching the quota removes HealthBar at once, but the success dialog only appears after
		// a delay between 0.1 and 2.6 seconds.
		Assert.Null (Find ("HealthBar"));
		Assert.Null (Find ("SuccessDialog"));
		Commands ("wait 2.5");
		Assert.NotNull (Find ("SuccessDialog"));
		Assert.Equal (0, Time.timeScale);
		NoException ();
	}

	[Fact]
	public void MidLevelEventHappensOnce () {
		Arena (14);
		Commands ("set TimeController.enemyCounter 10", "wait 1");
		Assert.Equal (1, Find ("Alert").transform.localScale.x);
		// The stub Quaternion wraps angles into [0, 360), so the door's y is compared with 350 to
		// three decimal places.
		Assert.Equal (350, Find ("Door").transform.rotation.eulerAngles.y, 3);
		Commands ("set TimeController.enemyCounter 11", "wait 5");
		Assert.Equal (0, Find ("Alert").transform.localScale.x);
		// Raising the count past the event's mark neither reopens Alert nor spawns beyond the
		// level's NumOfInitialEnemies.
		Assert.Equal (LevelManager.Instance.currentLevel.NumOfInitialEnemies, Count ("Enemy(Clone)"));

		Arena (10);
		Commands ("set TimeController.enemyCounter 35", "wait 0.1");
		Assert.NotNull (Find ("CaptureZombie"));
	}

	[Fact]
	public void FailuresShowTheirReason () {
		Arena (5);
		Commands ("set TimeController.policeCounter 1", "wait 2.6");
		Assert.Equal ("Do Not kill the Police Man!", Reason ());

		Arena (8);
		Commands ("set TimeController.enemyCounter 3", "wait 0.1");
		Object.Destroy (Find ("Dog"));
		Commands ("wait 2.6");
		Assert.Equal ("Dog is Killed!", Reason ());

		Arena (9);
		Commands ("set TimeController.heliIsCrashed true", "wait 1.1");
		Assert.NotNull (Find ("FailedDialog"));
		Commands ("wait 2");
		// A single matching line over two more seconds shows the crash path ran only once.
		Assert.Single (Host.log, line => line == "it is called......");
	}

	[Fact]
	public void AFailAndAWinInOneFrameEndTheArenaOnce () {
		Arena (4);
		// Both counters change before one wait, so the fail and the quota land in the same frame;
		// the police failure is what shows.
		Commands ("set TimeController.enemyCounter 10", "set TimeController.policeCounter 1", "wait 2.6");
		Assert.Equal ("Do Not kill the Police Man!", Reason ());
		Assert.Null (Find ("SuccessDialog"));
	}

	[Fact]
	public void OutlastingTheTimerWins () {
		Arena (19);
		Commands ("wait 998");
		Assert.Null (Find ("SuccessDialog"));
		Commands ("wait 3");
		Assert.NotNull (Find ("SuccessDialog"));
	}

	[Fact]
	public void PoliceSceneCountsPoliceKills () {
		Arena (22);
		Commands ("set TimeController.policeCounter 3", "wait 3");
		Assert.Equal ("3", Find ("EnemyKilled").GetComponent<Text> ().text);
		Assert.Null (Find ("SuccessDialog"));
		Assert.Null (Find ("FailedDialog"));
		NoException ();
	}

	[Fact]
	public void ZombieChasesAndAttacksItsTarget () {
		Arena (9);
		GameObject zombie = Find ("Zombie");
		Commands ("wait 1");
		Assert.Equal (3.92f, zombie.transform.position.z, 2);
		Commands ("wait 5");
		Assert.Equal (18, zombie.transform.position.z, 3);
		Assert.True (Reached (zombie, "Attacking"));
		// Moving the player out to z 60 must end Attacking within 0.1 seconds.
		Commands ("set Player/Transform.position 0,0,60", "wait 0.1");
		Assert.False (Reached (zombie, "Attacking"));
	}

	[Fact]
	public void GizmosJoinEachWaypointToTheNext () {
		Arena (9);
		Commands ("gizmos");
		// Three waypoints give two lines, logged by the stub Gizmos in one-decimal invariant
		// format, with none closing back to the first.
		Assert.Equal (new[] { "Gizmos.DrawLine (0.0, 0.0, 0.0) (5.0, 0.0, 1.0)", "Gizmos.DrawLine (5.0, 0.0, 1.0) (10.0, 0.0, 2.0)" },
			Host.log.FindAll (line => line.StartsWith ("Gizmos")));
	}
}
