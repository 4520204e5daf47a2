// Stand-in for iTween, the outside animation package. Each call adds a tween to its object that moves only
// the axes it names, over "time" seconds (or the distance over "speed") after "delay", in scaled time, then
// sends "oncomplete" to "oncompletetarget" (by default the tweened object). Keys are read in any case, and
// straight interpolation stands in for every ease type.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { spring, easeOutBounce, linear }

	Hashtable args;
	string kind;
	float elapsed, time;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, "move"); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, "scale"); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, "rotate"); }

	static void Launch (GameObject target, Hashtable args, string kind) {
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.kind = kind;
	}

	float Get (string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise; }
	bool local { get { return args.ContainsKey ("islocal") && (bool)args ["islocal"]; } }

	Vector3 value {
		get {
			if (kind == "scale")
				return transform.localScale;
			if (kind == "rotate")
				return transform.rotation.eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set {
			if (kind == "scale")
				transform.localScale = value;
			else if (kind == "rotate")
				transform.rotation = Quaternion.Euler (value);
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float delay = Get ("delay", 0);
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			from = value;
			to = new Vector3 (Get ("x", from.x), Get ("y", from.y), Get ("z", from.z));
			time = args.ContainsKey ("speed") && !args.ContainsKey ("time") ? Vector3.Distance (from, to) / Get ("speed", 1) : Get ("time", 1);
		}
		float done = time > 0 ? Math.Min (1, (elapsed - delay) / time) : 1;
		value = from + (to - from) * done;
		if (done < 1)
			return;
		Destroy (this);
		if (args.ContainsKey ("oncomplete"))
			(args ["oncompletetarget"] as GameObject ?? gameObject).SendMessage ((string)args ["oncomplete"]);
	}
}
