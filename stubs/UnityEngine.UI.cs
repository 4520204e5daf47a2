// Stand-in for Unity's UI (UnityEngine.UI): the members that the scripts and the start use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	// UnityStandIn.Host.Click presses it.
	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			List<Action> calls = new List<Action> ();
			public void AddListener (Action call) { calls.Add (call); }
			public void Invoke () { calls.ForEach (c => c ()); }
		}
	}
}
