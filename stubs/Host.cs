// The host's side of the Unity stand-in: what the editor and the player do around the scripts. It keeps the
// scenes in build order, builds and wakes them, runs frames at a fixed step, sets the input and the platform
// for a frame, draws gizmos and keeps the console. None of these names are Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandIn {

	public static class Host {
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		public static readonly List<string> log = new List<string> ();
		public static float step = 0.02f;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool quit;
		public static Dictionary<string, int> prefs { get { return PlayerPrefs.ints; } }

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int level, frame;
		internal static int? pending;
		static bool building;
		static List<UnityEngine.Object> doomed = new List<UnityEngine.Object> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float until;
			public int frame;
			public bool done;
		}

		public static void AddScene (string name, Action build) { scenes.Add (new KeyValuePair<string, Action> (name, build)); }

		/// <summary>A fresh run: no saved prefs, an empty console, normal speed, and the scene at index.</summary>
		public static void Begin (int index) {
			quit = false;
			log.Clear ();
			PlayerPrefs.ints.Clear ();
			Time.timeScale = AudioListener.volume = 1;
			Load (index);
		}

		/// <summary>The scene's live objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> sceneObjects { get { return objects.Where (g => g); } }

		static void Load (int index) {
			objects.ForEach (Mark);
			objects.Clear ();
			routines.Clear ();
			level = index;
			building = true;
			scenes [index].Value ();
			building = false;
			Wake (objects.SelectMany (g => g.components).ToList ());
		}

		/// <summary>Awake (disabled behaviours too), then OnEnable, for those of these on active objects.</summary>
		internal static void Wake (IEnumerable<Component> components) {
			if (building)
				return;
			List<Behaviour> all = components.OfType<Behaviour> ().Where (b => b.gameObject.activeInHierarchy).ToList ();
			foreach (Behaviour b in all.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
			foreach (Behaviour b in all.Where (b => b.enabled))
				Call (b, "OnEnable", null);
		}

		static List<Behaviour> Live () {
			return objects.Where (g => g && g.activeInHierarchy).SelectMany (g => g.components.OfType<Behaviour> ()).ToList ();
		}
		static bool Running (Behaviour b) { return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>One frame: Start for the newly enabled, Update, the coroutines, then the end of the frame.</summary>
		public static void Frame () {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;
			foreach (Behaviour b in Live ())
				if (Running (b) && !b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
			foreach (Behaviour b in Live ())
				if (Running (b) && b.started)
					Call (b, "Update", null);
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					r.done = true;
				else if (!r.done && frame > r.frame && Time.time >= r.until)
					Step (r);
			}
			routines.RemoveAll (r => r.done);
			foreach (UnityEngine.Object o in doomed.ToList ())
				Kill (o);
			doomed.Clear ();
			if (pending != null) {
				int next = pending.Value;
				pending = null;
				Load (next);
			}
			Input.key = KeyCode.None;
			Input.mouseDown = false;
		}

		/// <summary>Frames at the fixed step for this many seconds of unscaled time, or until the game quits.</summary>
		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / step) && !quit; i++)
				Frame ();
		}

		/// <summary>A key pressed and released within one frame.</summary>
		public static void Press (KeyCode key) {
			Input.key = key;
			Frame ();
		}

		/// <summary>A mouse click at a screen point, for one frame.</summary>
		public static void Click (Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Frame ();
		}

		/// <summary>A click on a UI button: nothing on a disabled button or an inactive object.</summary>
		public static void Click (Button button) {
			if (button.enabled && button.gameObject.activeInHierarchy)
				Guard (button.onClick.Invoke);
		}

		/// <summary>OnDrawGizmos on every behaviour of the active objects, as the scene view does.</summary>
		public static void DrawGizmos () {
			foreach (Behaviour b in Live ())
				Call (b, "OnDrawGizmos", null);
		}

		internal static void Write (string line) {
			log.Add (line);
			Console.WriteLine (line);
		}

		static void Guard (Action action) {
			try {
				action ();
			} catch (Exception e) {
				if (e is TargetInvocationException)
					e = e.InnerException;
				Write (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		/// <summary>Calls a method of that name with 0 or 1 argument, private ones too; an IEnumerator it
		/// returns is started as a coroutine. False when the behaviour has no such method.</summary>
		internal static bool Call (Behaviour b, string name, object arg) {
			string key = b.GetType ().FullName + "." + name;
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				for (Type t = b.GetType (); t != null && m == null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [key] = m;
			}
			if (m == null)
				return false;
			Guard (() => {
				object result = m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && b is MonoBehaviour mb)
					StartCoroutine (mb, routine, name);
			});
			return true;
		}

		internal static void Send (IEnumerable<GameObject> gos, string name, object arg) {
			bool received = false;
			foreach (Behaviour b in gos.SelectMany (g => g.components.OfType<Behaviour> ()).ToList ())
				received |= Call (b, name, arg);
			if (!received)
				Write ("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body, string name) {
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add (r);
			Step (r);
			return new Coroutine ();
		}

		internal static void StopCoroutine (MonoBehaviour owner, string name) {
			foreach (Routine r in routines.Where (r => r.owner == owner && r.name == name))
				r.done = true;
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds counts scaled time.
		static void Step (Routine r) {
			r.done = true;
			Guard (() => r.done = !r.body.MoveNext ());
			r.frame = frame;
			r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void Destroy (UnityEngine.Object o) { doomed.Add (o); }

		static void Mark (GameObject g) {
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
		}

		static void Kill (UnityEngine.Object o) {
			if (o is GameObject g) {
				foreach (GameObject part in g.Tree ().ToList ()) {
					Mark (part);
					objects.Remove (part);
				}
				g.transform.parent?.children.Remove (g.transform);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}
	}
}
