// Stand-in for Unity's UI: Button, Image and Text.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			readonly List<Action> listeners = new List<Action> ();
			/// <summary>
			/// Listeners can only be added here; Unity's event can also remove them.
			/// </summary>
			public void AddListener (Action call) { listeners.Add (call); }
			public void Invoke () {
				foreach (Action call in listeners.ToArray ()) {
					Engine.Guard (call);
				}
			}
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
		float fill = 1;
		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0, 1); }
		}
		// There is no layout to resize.
		public void SetNativeSize () {
		}
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
