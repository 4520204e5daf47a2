// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts and the start
// call, each doing its work in a plain way. The engine itself is not rebuilt; UnityStandIn.Host does the
// host's part (scenes, frames, input, gizmos).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityStandIn;

namespace UnityEngine {

	/// <summary>
	/// Instantiate here casts original to GameObject, so passing a component throws
	/// InvalidCastException. Unity instead clones the component's object and returns the copied
	/// component.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// Unity's rule: a destroyed object compares equal to null and tests false.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override string ToString () { return name; }

		public static void Destroy (Object obj) { Host.Destroy (obj); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake (copy.Tree ().SelectMany (g => g.components));
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool self = true;
		internal List<Component> components = new List<Component> ();

		/// <summary>
		/// Of the listed types, only RectTransform is used, and only to pick the transform. Unity
		/// adds every listed component.
		/// </summary>
		public GameObject (string name, params Type[] components) {
			this.name = name;
			Attach (components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			Host.objects.Add (this);
		}
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Turning an object off calls nothing on its components in this stub, while Unity sends
		/// OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			self = value;
			if (!was && activeInHierarchy)
				Host.Wake (Tree ().SelectMany (g => g.components));
		}
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			Attach (c);
			Host.Wake (new[] { c });
			return c;
		}
		internal void Attach (Component c) {
			c.gameObject = this;
			if (c is Transform t)
				transform = t;
			components.Add (c);
		}
		public T GetComponent<T> () where T : class {
			return components.FirstOrDefault (c => c is T && c) as T;
		}
		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && c);
		}
		public T[] GetComponents<T> () where T : class {
			return components.OfType<T> ().ToArray ();
		}
		public T GetComponentInChildren<T> () where T : class {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}
		public T[] GetComponentsInChildren<T> () where T : class {
			return Tree ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
		internal IEnumerable<GameObject> Tree () {
			return new[] { this }.Concat (transform.children.ToList ().SelectMany (t => t.gameObject.Tree ()));
		}
		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, self = self };
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (c != transform)
					copy.Attach (c.Copy ());
			foreach (Transform child in transform.children)
				child.gameObject.Clone (copy.transform);
			return copy;
		}

		public void SendMessage (string methodName, object value = null) {
			Host.Send (new[] { this }, methodName, value);
		}
		public void SendMessageUpwards (string methodName, object value = null) {
			List<GameObject> chain = new List<GameObject> ();
			for (Transform t = transform; t; t = t.parent)
				chain.Add (t.gameObject);
			Host.Send (chain, methodName, value);
		}
		/// <summary>
		/// The name is matched whole, so a path with '/' finds only an object bearing that exact
		/// name. Unity reads such a name as a hierarchy path.
		/// </summary>
		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault (g => g && g.activeInHierarchy && g.name == name);
		}
		public static GameObject FindWithTag (string tag) {
			return Host.objects.FirstOrDefault (g => g && g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal virtual Component Copy () { return (Component)MemberwiseClone (); }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
		public void SendMessageUpwards (string methodName, object value = null) { gameObject.SendMessageUpwards (methodName, value); }
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool awoken, started;
		/// <summary>
		/// Setting false calls nothing here, where Unity sends OnDisable.
		/// </summary>
		public bool enabled {
			get { return on; }
			set {
				bool was = on;
				on = value;
				if (!was && on && awoken && gameObject.activeInHierarchy)
					Host.Call (this, "OnEnable", null);
			}
		}
		internal override Component Copy () {
			Behaviour b = (Behaviour)base.Copy ();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class Coroutine {
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName, object value = null) {
			Host.Call (this, methodName, value);
			return new Coroutine ();
		}
		public void StopCoroutine (string methodName) { Host.StopCoroutine (this, methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component {
		Transform up;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return up; } set { SetParent (value, true); } }
		public void SetParent (Transform value, bool worldPositionStays) {
			Vector3 world = position;
			up?.children.Remove (this);
			up = value;
			up?.children.Add (this);
			if (worldPositionStays)
				position = world;
		}
		/// <summary>
		/// World position is the parents' local positions summed, so parent rotation and scale are
		/// ignored, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return up ? up.position + localPosition : localPosition; }
			set { localPosition = up ? value - up.position : value; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) {
			if (index < 0 || index >= children.Count)
				throw new UnityException ("Transform child out of bounds");
			return children [index];
		}
		/// <summary>
		/// The turn is added to the Euler angles. Unity composes it as a quaternion, which agrees
		/// here when, for example, both the current rotation and the turn are about y alone.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = Quaternion.Euler (rotation.eulerAngles + new Vector3 (xAngle, yAngle, zAngle));
		}
	}

	public class RectTransform : Transform {
	}

	public class UnityException : Exception {
		public UnityException (string message) : base (message) { }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Holds its rotation as Euler angles in degrees, each kept in [0, 360).
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (Vector3 euler) {
			Func<float, float> wrap = a => (a % 360 + 360) % 360;
			return new Quaternion { eulerAngles = new Vector3 (wrap (euler.x), wrap (euler.y), wrap (euler.z)) };
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public enum KeyCode { None, Escape }

	public static class Application {
		public static int loadedLevel { get { return Host.level; } }
		public static string loadedLevelName { get { return Host.scenes [Host.level].Key; } }
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static void LoadLevel (int index) { Host.pending = index; }
		public static void LoadLevel (string name) {
			int index = Host.scenes.FindIndex (s => s.Key == name);
			if (index < 0)
				Debug.Log ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel (index);
		}
		public static void Quit () { Host.quit = true; }
		/// <summary>
		/// Only logs the address; nothing is opened.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class Input {
		internal static KeyCode key;
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Any button other than 0 reads false here.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		// A key set by the host is pressed and released within its one frame.
		public static bool GetKeyDown (KeyCode code) { return key == code; }
		public static bool GetKeyUp (KeyCode code) { return key == code; }
	}

	// A camera looks along +z, and one screen pixel is one world unit from its position.
	public class Camera : Behaviour {
		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (transform.position + new Vector3 (position.x, position.y, 0), new Vector3 (0, 0, 1));
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public static class Physics {
		// Hits the nearest active box in front of the ray's origin along +z, as the cameras cast.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			// Only BoxCollider objects can be hit, the ray's direction is not read, and hitInfo
			// carries just the collider.
			BoxCollider box = Host.objects.Where (g => g && g.activeInHierarchy).Select (g => g.GetComponent<BoxCollider> ())
				.Where (b => b != null && Inside (ray.origin, b)).OrderBy (b => b.transform.position.z).FirstOrDefault ();
			hitInfo = new RaycastHit { collider = box };
			return box != null;
		}
		static bool Inside (Vector3 o, BoxCollider b) {
			Vector3 c = b.transform.position + b.center;
			return Math.Abs (o.x - c.x) <= b.size.x / 2 && Math.Abs (o.y - c.y) <= b.size.y / 2 && c.z + b.size.z / 2 >= o.z;
		}
	}

	/// <summary>
	/// Values last only while the process runs, where Unity keeps them across sessions.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.TryGetValue (key, out int value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class RenderSettings {
		public static Material skybox;
		public static bool fog;
	}

	// Art and sound are placeholders with a name.
	public class Material : Object {
		public Material (string name) { this.name = name; }
	}

	public class Sprite : Object {
		public Sprite (string name) { this.name = name; }
	}

	public class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Animator : Behaviour {
		string state = "";
		Dictionary<string, bool> bools;
		public void Play (string stateName) { state = stateName; }
		public void SetBool (string name, bool value) { (bools = bools ?? new Dictionary<string, bool> ()) [name] = value; }
		public bool GetBool (string name) { return bools != null && bools.TryGetValue (name, out bool value) && value; }
		/// <summary>
		/// layerIndex is ignored; the state is the name from the last Play call.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName (string name) { return state == name; }
	}

	// In the namespace of old Unity. It moves its object straight toward the destination and stops at
	// stoppingDistance; there is no mesh to path over.
	public class NavMeshAgent : Behaviour {
		public float stoppingDistance, speed = 3.5f;
		Vector3? destination;
		public bool SetDestination (Vector3 target) {
			destination = target;
			return true;
		}
		void Update () {
			if (destination == null)
				return;
			float left = Vector3.Distance (transform.position, destination.Value) - stoppingDistance;
			if (left > 0)
				transform.position = Vector3.MoveTowards (transform.position, destination.Value, Math.Min (speed * Time.deltaTime, left));
		}
	}

	public static class Gizmos {
		/// <summary>
		/// Logs the line instead of drawing it, so gizmo checks read the host's log.
		/// </summary>
		public static void DrawLine (Vector3 from, Vector3 to) { Debug.Log ("Gizmos.DrawLine " + from + " " + to); }
	}

	public static class Debug {
		public static void Log (object message) { Host.Write (message == null ? "Null" : message.ToString ()); }
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) { }
	}

	public class HideInInspector : Attribute {
	}
}
