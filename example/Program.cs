/*
 * Drives the game from a text console. Main starts a fresh run and hands each input line to
 * Command, which dispatches on the first word. Key, wait, load and mouse clicks run frames through
 * Host, while button clicks, set, send and show act on the current scene at once, by reflection or
 * messages. A failing command is printed with its line and the loop goes on. Parse is shared with
 * Scenes, which reads level data through it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// The start: it registers the scenes, starts the game at the main menu on Android, and reads commands from
/// standard input, one a line, turning them into the host's input and frames. Application.Quit ends it.
/// </summary>
public static class Program {

	public static void Main () {
		Start ();
		// The loop stops at end of input or once the game has quit; Host.Run also stops early on a
		// quit during a wait.
		for (string line; !Host.quit && (line = Console.ReadLine ()) != null;)
			Command (line);
	}

	public static void Start () {
		// Scenes are registered only once, so calling Start again for a new run reuses the list
		// instead of appending copies.
		if (Host.scenes.Count == 0)
			Scenes.Register ();
		Host.platform = RuntimePlatform.Android;
		// Begin clears prefs, the console and timeScale, then builds index 0, the main menu.
		Host.Begin (0);
	}

	public static void Command (string line) {
		// Words are split on single spaces, and rest rejoins all words after the command, so
		// "click Main Camera" looks up the object named "Main Camera".
		string[] w = line.Trim ().Split (' ');
		string rest = string.Join (" ", w.Skip (1));
		try {
			switch (w [0]) {
			case "click": Click (Find (rest)); break;
			// The parse ignores case, so "key escape" presses KeyCode.Escape for one frame.
			case "key": Host.Press ((KeyCode)Enum.Parse (typeof (KeyCode), rest, true)); break;
			// Runs round(seconds / step) frames; with the default step of 0.02, "wait 1" is 50
			// frames.
			case "wait": Host.Run (float.Parse (rest, CultureInfo.InvariantCulture)); break;
			// VALUE is a single word, so a vector is written without spaces, as (0,5,-10).
			case "set": Set (w [1], w [2]); break;
			// Any text after the method name is passed as one string argument; without it the
			// message gets null.
			case "send": Find (w [1]).SendMessage (w [2], w.Length > 3 ? string.Join (" ", w.Skip (3)) : null); break;
			case "load":
				if (int.TryParse (rest, out int index))
					Application.LoadLevel (index);
				else
					Application.LoadLevel (rest);
				// The load takes effect at the end of this frame; the next is the new scene's first.
				Host.Frame ();
				Host.Frame ();
				break;
			case "show": Show (rest); break;
			case "gizmos": Host.DrawGizmos (); break;
			case "": break;
			default: Console.WriteLine ("commands: click NAME, key escape, wait SECONDS, set [OBJECT/]Type.field VALUE, send OBJECT METHOD [TEXT], load INDEX|NAME, show [NAME], gizmos"); break;
			}
		} catch (Exception e) {
			// A missing word, an unknown key or an absent object all end here, so one bad line
			// does not stop the session.
			Console.WriteLine (line + ": " + e.Message);
		}
	}

	static GameObject Find (string name) {
		GameObject g = GameObject.Find (name);
		if (!g)
			throw new ArgumentException ("no active object " + name);
		return g;
	}

	// A UI button is pressed; anything else is clicked with the mouse through the active camera.
	static void Click (GameObject g) {
		Button button = g.GetComponent<Button> ();
		if (button != null) {
			// A button press invokes its listeners at once and runs no frame.
			Host.Click (button);
			return;
		}
		Camera cam = Host.sceneObjects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).First (c => c != null);
		// The offset from camera to object becomes the mouse position for one frame; on the menu,
		// Play at (0,2,0) seen from (0,0,-10) gives (0,2,10).
		Host.Click (g.transform.position - cam.transform.position);
	}

	// [OBJECT/]Type.member VALUE: a static member, or the member on OBJECT's (or the first active) Type.
	static void Set (string target, string value) {
		string[] parts = target.Split ('/');
		string[] member = parts.Last ().Split ('.');
		// Types are matched by simple name across the game's assembly and the engine's; the first
		// match wins.
		Type type = new[] { typeof (CustomContoller).Assembly, typeof (GameObject).Assembly }.SelectMany (a => a.GetTypes ()).First (t => t.Name == member [0]);
		MemberInfo m = type.GetMember (member [1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static) [0];
		FieldInfo field = m as FieldInfo;
		PropertyInfo property = m as PropertyInfo;
		object owner = null;
		// Instance members need an owner: the component on OBJECT, else the first active object
		// carrying the type. For "set CameraFollow.offset (0,5,-10)", that is the main camera's
		// CameraFollow.
		if (!(field?.IsStatic ?? property.GetMethod.IsStatic))
			owner = parts.Length > 1 ? Find (parts [0]).GetComponent (type)
				: Host.sceneObjects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (type)).First (c => c != null);
		if (field != null)
			field.SetValue (owner, Parse (value, field.FieldType));
		else
			property.SetValue (owner, Parse (value, property.PropertyType));
	}

	public static object Parse (string text, Type type) {
		if (type != typeof (Vector3))
			return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
		// "(1,2.5,3)" loses its parentheses and splits at the commas into 1, 2.5 and 3.
		float[] f = text.Trim ('(', ')').Split (',').Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
		return new Vector3 (f [0], f [1], f [2]);
	}

	static void Show (string name) {
		if (name != "") {
			GameObject g = Find (name);
			Console.WriteLine (g.name + " position " + g.transform.position + " local " + g.transform.localPosition + " rotation " + g.transform.rotation.eulerAngles
				+ " scale " + g.transform.localScale + " activeSelf " + g.activeSelf + " activeInHierarchy " + g.activeInHierarchy);
			// Transform is skipped because its values are printed above, and only fields declared
			// on the component's own class are listed.
			foreach (Component c in g.GetComponents<Component> ().Where (c => !(c is Transform))) {
				Console.WriteLine ("  " + c.GetType ().Name + (c is Behaviour b ? " enabled " + b.enabled : ""));
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					Console.WriteLine ("    " + f.Name + " = " + Text (f.GetValue (c)));
			}
			return;
		}
		Console.WriteLine ("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
		Console.WriteLine ("PlayerPrefs " + string.Join (", ", Host.prefs.Select (p => p.Key + "=" + p.Value)));
		foreach (GameObject g in Host.sceneObjects.Where (o => o.activeInHierarchy)) {
			string path = g.name;
			// Prefixes each parent's name, giving paths such as Canvas/HUD/Pause.
			for (Transform t = g.transform.parent; t; t = t.parent)
				path = t.name + "/" + path;
			string text = g.GetComponent<Text> () != null ? g.GetComponent<Text> ().text : g.GetComponent<TextMesh> () != null ? g.GetComponent<TextMesh> ().text : null;
			Console.WriteLine ("  " + path + (text != null ? ": " + text : ""));
		}
	}

	static string Text (object value) {
		// Strings print as they are, other collections print as [a, b], and null prints as an
		// empty string.
		return value is IEnumerable list && !(value is string) ? "[" + string.Join (", ", list.Cast<object> ()) + "]" : value + "";
	}
}
