/*
 * Builds every scene the host can load, in build order. Register adds the main menu, the level
 * selection, the gameplay scene and twenty arenas, and each builder creates its scene's objects
 * from scratch when the host loads it. Small helpers make objects, labels, buttons, menu tiles,
 * numbered inactive props and bone chains, and the builders wire these into the scripts' public
 * fields. Child order and active flags matter, because scripts look children up by index and many
 * objects stay hidden until the game shows them. Levels reads the level list from levels.json for
 * the selection scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// The scenes that the editor's build settings would hold, in build order, each built as its scene file
/// would be: the objects, children, components and field values that the scripts look up. Art and sound are
/// blank placeholders with a name.
/// </summary>
public static class Scenes {

	public static void Register () {
		// The selection sits at index 1, so LoadingScreen's loadedLevel + 1 lands on GamePlay at
		// 2.
		Host.AddScene ("MainMenu", MainMenu);
		Host.AddScene ("MissionSelection", Selection);
		Host.AddScene ("GamePlay", GamePlay);
		// Builds 3 to 22: TimeController's arenas, whose rules are keyed on the build index.
		for (int i = 3; i <= 22; i++)
			Host.AddScene ("Arena" + i, Arena);
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true, params Type[] components) {
		GameObject g = new GameObject (name, components);
		// Parenting keeps local coordinates, so a child's localPosition is measured from its
		// parent; the active flag is set last, on the object itself.
		if (parent)
			g.transform.SetParent (parent.transform, false);
		g.SetActive (active);
		return g;
	}

	static GameObject Label (string name, GameObject parent, bool active = true) {
		// Labels and buttons carry a RectTransform, which lets Arena cast their transforms to
		// RectTransform.
		GameObject g = Make (name, parent, active, typeof (RectTransform));
		g.AddComponent<Text> ();
		return g;
	}

	static GameObject Press (string name, GameObject parent, Action onClick) {
		GameObject g = Make (name, parent, true, typeof (RectTransform));
		g.AddComponent<Image> ();
		// The action is the button's only listener, and Host.Click runs it only while the button
		// is enabled and active.
		g.AddComponent<Button> ().onClick.AddListener (onClick);
		return g;
	}

	// A menu sprite that the menu camera's raycast picks.
	static GameObject Tile (string name, GameObject parent, float x, float y) {
		GameObject g = Make (name, parent);
		g.transform.localPosition = new Vector3 (x, y, 0);
		g.AddComponent<SpriteRenderer> ().sprite = new Sprite (name);
		g.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 1);
		return g;
	}

	static GameObject[] Props (string name, int count, GameObject parent = null) {
		// Props("Hero", 12) makes Hero0 to Hero11, all inactive, so none of them wakes until the
		// game shows it.
		return Enumerable.Range (0, count).Select (i => Make (name + i, parent, false)).ToArray ();
	}

	static T[] Add<T> (GameObject[] gos) where T : Component, new () {
		return gos.Select (g => g.AddComponent<T> ()).ToArray ();
	}

	// Walks child indexes from t, making the children that are missing.
	static GameObject Bone (Transform t, params int[] path) {
		foreach (int i in path) {
			// On a bare hero, Bone(hero.transform, 2) appends three children named Bone and
			// returns the third.
			while (t.childCount <= i)
				Make ("Bone", t.gameObject);
			t = t.GetChild (i);
		}
		return t.gameObject;
	}

	// A hero's rig: the wing objects that Fly shows and landing hides, and child 2, the camera's point.
	static void Rig (GameObject hero) {
		Bone (hero.transform, 1, 2, 0, 0, 0, 0, 0, 0, 1).SetActive (false);
		// This chain shares its first steps with the one above, so only the missing branch is
		// added.
		Bone (hero.transform, 1, 2, 0, 0, 2, 0, 0, 0, 1).SetActive (false);
		Bone (hero.transform, 1, 2, 0, 0, 2, 0, 0, 0, 0, 0, 1).SetActive (false);
		Bone (hero.transform, 1, 0, 0, 0, 1).SetActive (false);
		Bone (hero.transform, 1, 1, 0, 0, 1).SetActive (false);
		// The wing chains already made children 0 and 1, so this call adds child 2 and renames it.
		Bone (hero.transform, 2).name = "CameraPoint";
	}

	static GameObject Enemy (string name, GameObject parent, GameObject target) {
		GameObject e = Make (name, parent);
		e.AddComponent<Animator> ();
		// Each enemy chases its Tutorial target; EnemySpawner overwrites the target on every copy
		// it makes.
		e.AddComponent<Tutorial> ().target = target;
		e.AddComponent<NavMeshAgent> ().stoppingDistance = 2;
		return e;
	}

	/// <summary>SelectionScene.levels as the scene file would hold them, read from levels.json the way
	/// Unity's serializer fills an object: by field name, past the private constructor.</summary>
	public static LevelManager[] Levels () {
		// ToArray runs inside the using block because Select is lazy, and the document is disposed
		// when the block ends.
		using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "levels.json")))) {
			return doc.RootElement.EnumerateArray ().Select (entry => {
				// LevelManager's constructor is not public, so the true flag lets Activator call
				// it.
				LevelManager level = (LevelManager)Activator.CreateInstance (typeof (LevelManager), true);
				foreach (JsonProperty p in entry.EnumerateObject ()) {
					// Each JSON key must name a public field. Its text goes through Program.Parse,
					// so a Vector3 is written as "(x,y,z)".
					FieldInfo f = typeof (LevelManager).GetField (p.Name);
					f.SetValue (level, Program.Parse (p.Value.ToString (), f.FieldType));
				}
				return level;
			}).ToArray ();
		}
	}

	static void MainMenu () {
		GameObject cam = Make ("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ();
		MainMenuButtonScript menu = cam.AddComponent<MainMenuButtonScript> ();
		menu.playButton = Tile ("Play", null, 0, 2);
		menu.moreButton = Tile ("More", null, -3, -2);
		menu.feedBack = Tile ("Feedback", null, 3, -2);
		menu.exitDailog = Make ("ExitDialog", null, false);
		// No and Yes are active themselves but stay hidden inside the inactive ExitDialog until
		// the menu shows it.
		menu.no = Tile ("No", menu.exitDailog, -1.5f, 0);
		menu.yes = Tile ("Yes", menu.exitDailog, 1.5f, 0);
		Make ("MenuCube").AddComponent<cuberotatecamera> ();
	}

	static void Selection () {
		GameObject canvas = Make ("Canvas", null, true, typeof (RectTransform));
		SelectionScene selection = Make ("SelectionScene").AddComponent<SelectionScene> ();
		selection.levels = Levels ();
		selection.Loading = Label ("Loading", canvas, false);
		selection.Loading.AddComponent<LoadingScreen> ();
		for (int i = 1; i <= 15; i++) {
			// Each pass gets its own copy; otherwise every closure would share i, and every button
			// would open level 16.
			int num = i;
			GameObject level = Press ("Level" + num, canvas, () => selection.OpenLevel (num));
			// Every level starts disabled with a Lock child, and Host.Click ignores a disabled
			// button.
			level.GetComponent<Button> ().enabled = false;
			Make ("Lock", level);
		}
		Press ("Home", canvas, selection.homeButtonPressed);
		Press ("Back", canvas, selection.backBtnPressed);
	}

	static void GamePlay () {
		GameObject canvas = Make ("Canvas", null, true, typeof (RectTransform));
		GameObject controller = Make ("GameController");
		controller.AddComponent<AudioSource> ();
		CustomContoller cc = controller.AddComponent<CustomContoller> ();
		controller.AddComponent<JoystickEvent> ();
		LevelStart start = controller.AddComponent<LevelStart> ();

		cc.mainCame = Make ("Main Camera");
		cc.mainCame.tag = "MainCamera";
		cc.mainCame.AddComponent<Camera> ();
		CameraFollow follow = cc.mainCame.AddComponent<CameraFollow> ();
		follow.offset = new Vector3 (0, 3, -8);

		cc.gameManager = Make ("GameManager");
		cc.gameManager.AddComponent<PlayerHealthSystem> ();
		EnemySpawner enemies = cc.gameManager.AddComponent<EnemySpawner> ();
		PoliceSpawner police = cc.gameManager.AddComponent<PoliceSpawner> ();
		PlayerSpawner helpers = cc.gameManager.AddComponent<PlayerSpawner> ();
		// A disabled spawner gets no Start until the game enables it, so no wave, police or helper
		// is placed before then.
		enemies.enabled = police.enabled = helpers.enabled = false;
		// Templates sit under an inactive parent, so they never wake or update; only their copies
		// play.
		GameObject prefabs = Make ("Prefabs", null, false);
		enemies.enemy = Enemy ("Enemy", prefabs, null);
		police.police = Make ("Police", prefabs);
		helpers.helper = Make ("Helper", prefabs);
		police.points = Props ("PolicePoint", 2).Select (p => p.transform).ToArray ();
		helpers.points = Props ("HelperPoint", 2).Select (p => p.transform).ToArray ();
		cc.spawnPointsEnemies = Props ("EnemySpawns", 8);
		// Eight inactive groups hold two active points each, sixteen in all. A pair counts for
		// EnemySpawner, which keeps only points active in the hierarchy, once its group is
		// switched on.
		enemies.spawnPoints = cc.spawnPointsEnemies.SelectMany (group => Props (group.name + "Point", 2, group)).ToArray ();
		foreach (GameObject point in enemies.spawnPoints)
			point.SetActive (true);
		cc.spawnPointsPlayer = Props ("PlayerSpawn", 6);
		for (int i = 0; i < 6; i++) {
			cc.spawnPointsPlayer [i].transform.position = new Vector3 (10 * i, 0, 5);
			// Points 2 and 3 start inactive; the other four stand at x 0, 10, 40 and 50.
			cc.spawnPointsPlayer [i].SetActive (i != 2 && i != 3);
		}

		cc.SuperHeros = Props ("Hero", 12);
		foreach (GameObject hero in cc.SuperHeros) {
			hero.AddComponent<Animator> ();
			hero.AddComponent<PlayerDeath> ();
			Rig (hero);
		}
		// Children of each control set keep this order: 0 Joystick, 1 Fly, 2 FlightStick, 3 Shoot,
		// 4 SuperFly.
		cc.PlayerControlls = Props ("Controls", 12, canvas);
		foreach (GameObject set in cc.PlayerControlls) {
			Make ("Joystick", set);
			Press ("Fly", set, cc.Fly);
			Make ("FlightStick", set, false);
			Make ("Shoot", set);
			Press ("SuperFly", set, cc.SuperFly);
		}

		cc.healtbar = Make ("HUD", canvas, false);
		cc.healtbar.AddComponent<Image> ();
		Make ("Health", cc.healtbar);
		GameObject kills = Make ("Kills", cc.healtbar, false);
		Make ("Timer", cc.healtbar, false);
		Press ("Pause", cc.healtbar, cc.PauseGame);
		cc.EnemiesKilled = Label ("Killed", kills);
		cc.totalEnemies = Label ("Total", kills);
		// Child 2 is Timer, given the order Health, Kills, Timer, Pause above.
		cc.timeText = Label ("Time", cc.healtbar.transform.GetChild (2).gameObject);

		cc.miniMap = Make ("MiniMap", canvas);
		cc.miniMap.AddComponent<MapCanvasController> ();
		GameObject map = Make ("Map", cc.miniMap);
		Make ("Mask", map);
		Make ("Marker", map);
		Make ("Frame", cc.miniMap);
		// Child 1 of map is Marker and child 1 of the mini map is Frame; Mask gets no Image.
		foreach (GameObject part in new[] { cc.miniMap, map, map.transform.GetChild (1).gameObject, cc.miniMap.transform.GetChild (1).gameObject })
			part.AddComponent<Image> ().enabled = false;

		cc.D1 = new Sprite ("D1");
		cc.D2 = new Sprite ("D2");
		cc.D3 = new Sprite ("D3");
		// Eleven faces, Face0 to Face10.
		cc.Faces = Enumerable.Range (0, 11).Select (i => new Sprite ("Face" + i)).ToArray ();
		cc.SkyBoxes = new[] { new Material ("CitySky"), new Material ("SpaceSky") };
		cc.BGSound = Make ("BGSound", null, false);
		cc.BGSoundSpace = Make ("BGSoundSpace", null, false);
		cc.BGSound.AddComponent<AudioSource> ().clip = new AudioClip ("City");
		cc.BGSoundSpace.AddComponent<AudioSource> ().clip = new AudioClip ("Space");

		cc.loseDialog = Make ("LoseDialog", canvas, false);
		Label ("Reason", cc.loseDialog);
		cc.pauseDialog = Make ("PauseDialog", canvas, false);
		Press ("Resume", cc.pauseDialog, cc.ResumeGame);
		cc.winDialog = Make ("WinDialog", canvas, false);
		Press ("NextLevel", cc.winDialog, cc.NextLevel);
		cc.timeDialog = Make ("TimeDialog", canvas, false);
		foreach (GameObject dialog in new[] { cc.loseDialog, cc.pauseDialog, cc.winDialog, cc.timeDialog }) {
			// Replay and Home follow each dialog's own children, so LoseDialog's Reason stays
			// child 0.
			Press ("Replay", dialog, cc.Replay);
			Press ("Home", dialog, cc.Home);
		}
		cc.loading = Make ("Loading", canvas, false);

		// The mission panel opens by scaling up from nothing; its Play button starts the level.
		cc.missionDailog = start.Md = Make ("MissionPanel", canvas);
		start.Md.transform.localScale = Vector3.zero;
		// Missions starts disabled, so the mission text is filled in only once the game enables
		// it.
		Label ("Mission", start.Md).AddComponent<Missions> ().enabled = false;
		Press ("Play", start.Md, cc.Play);
		// The dialog waits off screen at x -810 and slides in to 0.
		cc.Dailog = start.Dailog = Make ("Dialog", canvas);
		start.Dailog.transform.localPosition = new Vector3 (-810, 0, 0);
		Make ("Face", start.Dailog).AddComponent<Image> ();
		Press ("Continue", start.Dailog, start.skip2);
		Press ("Skip", start.Dailog, cc.Skip);
		start.btn_skip = Press ("SkipIntro", canvas, start.skip);

		cc.Videos = Make ("Videos");
		start.level2Video = Props ("Level2Intro", 2, cc.Videos);
		cc.level1Video = Props ("Level1End", 2);
		Add<Animator> (cc.level1Video);
		Rig (cc.level1Video [0]);
		cc.level3StartVideo = Props ("Level3Start", 1);
		cc.level3EndVideo = Props ("Level3End", 2);
		cc.level4StartVideo = Props ("Level4Start", 2);
		cc.level4EndVideo = Props ("Level4End", 2);
		Add<Animator> (cc.level3EndVideo);
		Add<Animator> (cc.level4StartVideo);
		Add<Animator> (cc.level4EndVideo);
		cc.level4StartVideo [1].transform.position = new Vector3 (20, 0, 0);
		cc.level4EndVideo [1].transform.position = new Vector3 (0, 0, 20);
		cc.level5StartVideo = Props ("Level5Start", 1);
		cc.level6StartVideo = Props ("Level6Start", 1);
		cc.level7StartVideo = Props ("Level7Start", 3);
		// Only the first two Level7Start objects get a Shooter; the third has none.
		Add<Shooter> (cc.level7StartVideo.Take (2).ToArray ());
		cc.level8StartVideo = Props ("Level8Start", 2);
		cc.level8EndVideo = Props ("Level8End", 1);
		cc.level9StartVideo = Props ("Level9Start", 3);
		Add<MapMarker> (new[] { cc.level3StartVideo [0], cc.level5StartVideo [0], cc.level9StartVideo [2] });
		cc.level10StartVideo = Props ("Level10Start", 2);
		cc.level11StartVideo = Props ("Level11Start", 1);
		cc.level12StartVideo = Props ("Level12Start", 1);
		// Index N serves CameraFollow.SetTarN; 0 and 7 have no such method and stay null.
		follow.levelTargets = new[] { null, cc.level1Video [0], cc.Videos, cc.level3EndVideo [1], cc.level4EndVideo [0],
			cc.level5StartVideo [0], cc.level6StartVideo [0], null, cc.level8EndVideo [0], cc.level9StartVideo [0] }
			.Select (g => g ? g.transform : null).ToArray ();
	}

	static void Arena () {
		GameObject canvas = Make ("Canvas", null, true, typeof (RectTransform));
		GameObject cam = Make ("Main Camera");
		cam.tag = "MainCamera";
		TimeController tc = cam.AddComponent<TimeController> ();
		GameDialogs dialogs = cam.AddComponent<GameDialogs> ();
		tc.cam = cam.AddComponent<Camera> ();
		tc.maincamera = cam;
		tc.timeTM = Make ("TimeText").AddComponent<TextMesh> ();
		tc.policeTime = Make ("PoliceTime").AddComponent<TextMesh> ();
		// The cast holds because Label creates its object with a RectTransform.
		tc.EnemyKilled = (RectTransform)Label ("EnemyKilled", canvas).transform;
		tc.AnimalKilled = (RectTransform)Label ("AnimalKilled", canvas).transform;
		tc.captureZombie = Make ("CaptureZombie", null, false);
		tc.alertDialoge = Make ("Alert", canvas);
		tc.alertDialoge.transform.localScale = Vector3.zero;
		tc.door = Make ("Door");
		dialogs.heathBar = Make ("HealthBar", canvas);
		dialogs.btn_Shoot = Make ("Shoot", canvas);
		dialogs.successDialog = Make ("SuccessDialog", canvas, false);
		dialogs.failedDialog = Make ("FailedDialog", canvas, false);
		// Reason must stay FailedDialog's first child, because Dia_Failed writes the statement
		// into child 0's Text.
		Label ("Reason", dialogs.failedDialog);
		dialogs.timesUpDialog = Make ("TimesUpDialog", canvas, false);

		GameObject player = Make ("Player");
		player.transform.position = new Vector3 (0, 0, 20);
		Make ("Dog").tag = "DummyPlayer";
		GameObject manager = Make ("GameManager");
		EnemySpawner enemies = manager.AddComponent<EnemySpawner> ();
		enemies.enabled = false;
		enemies.Player = player;
		// As in GamePlay, the enemy template sits under an inactive Prefabs object and the spawner
		// waits disabled.
		enemies.enemy = Enemy ("Enemy", Make ("Prefabs", null, false), null);
		enemies.spawnPoints = new[] { Make ("EnemySpawn0", manager), Make ("EnemySpawn1", manager) };
		// This zombie is active from the start and chases the player at (0,0,20).
		Enemy ("Zombie", null, player);

		GameObject path = Make ("Path");
		path.AddComponent<PathShow> ();
		for (int i = 0; i < 3; i++)
			Make ("Waypoint" + i, path).transform.localPosition = new Vector3 (5 * i, 0, i);
	}
}
