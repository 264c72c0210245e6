// The start: does the part of Unity's player. It builds the scenes (Scenes.cs), loads
// "Main Menu", runs the frames and takes the typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every command ends with Settle, so a scene load that a command asks for is finished before the
/// next line is read.
/// </summary>
public static class Program {
	/// <summary>
	/// The "wait S" command runs round(S / Step) frames of this length. For example, "wait 0.5"
	/// gives 0.5 × 60 = 30 frames, and "wait 0.005" rounds 0.3 down to 0 frames.
	/// </summary>
	public const float Step = 1 / 60f;
	/// <summary>
	/// This flag is set by the "quit" command or by Application.quitting. Both the read loop in
	/// Main and the frame loop of "wait" check it, so a quit raised during a wait stops the
	/// remaining frames.
	/// </summary>
	static bool quit;

	public static void Main () {
		Start ();
		// The handler is added after Start has loaded the first scene, so it covers only quits
		// raised while commands run.
		Application.quitting += () => quit = true;
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	public static void Start () {
		Scenes.Register ();
		SceneManager.LoadScene ("Main Menu");
		Settle ();
	}

	public static void Command (string line) {
		line = line.Trim ();
		string[] words = line.Split (' ');
		// words[0] is the text before the first space. An empty line gives "", which falls to the
		// default case and prints the command list.
		switch (words[0]) {
		case "tap":
			// The name is everything after "tap ", spaces included, so a name with spaces does not
			// need quoting.
			string name = line.Substring (4);
			// The first match in creation order wins. Buttons under an inactive parent are not in
			// ActiveObjects, so they cannot be tapped until that parent is activated.
			GameObject button = Engine.ActiveObjects ().Find (o => o.name == name && o.GetComponent<Button> () != null);
			if (button == null) {
				Console.WriteLine ("No active button named " + name);
			} else {
				button.GetComponent<Button> ().onClick.Invoke ();
			}
			break;
		// The when guard makes "key" match only the exact text "key escape". Any other key falls
		// through to the default case.
		case "key" when line == "key escape":
			Input.PressEscape ();
			break;
		case "touch":
			// InvariantCulture makes "0.5" parse with a dot on every system locale.
			Input.Touch (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture));
			break;
		case "release":
			Input.Release ();
			break;
		case "wait":
			for (int i = (int)Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) / Step); i > 0 && !quit; i--) {
				Engine.Frame (Step);
			}
			break;
		case "show":
			Show ();
			break;
		case "quit":
			quit = true;
			break;
		default:
			Console.WriteLine ("Commands: tap NAME, key escape, touch X Y, release, wait S, show, quit");
			break;
		}
		Settle ();
	}

	// A scene asked for is loaded at the end of a frame; one more frame runs its Start.
	public static void Settle () {
		// Settle runs only when a load is pending; otherwise it adds no frames. The first frame
		// performs the load at its end, and the second runs Start on the new scene's behaviours.
		if (Engine.pendingScene != null) {
			Engine.Frame (Step);
			Engine.Frame (Step);
		}
	}

	/// <summary>
	/// Objects whose names end in "(Clone)" are grouped by name into one line each, giving the
	/// count and every position. All other active objects get one line each, with position and
	/// looks.
	/// </summary>
	static void Show () {
		Console.WriteLine ("Scene \"" + Engine.scene + "\", timeScale " + Time.timeScale);
		Dictionary<string, List<GameObject>> clones = new Dictionary<string, List<GameObject>> ();
		foreach (GameObject o in Engine.ActiveObjects ()) {
			if (!o.name.EndsWith ("(Clone)")) {
				Console.WriteLine ("  " + o.name + " " + Where (o) + Looks (o));
			} else if (clones.TryGetValue (o.name, out List<GameObject> list)) {
				list.Add (o);
			} else {
				clones[o.name] = new List<GameObject> { o };
			}
		}
		foreach (KeyValuePair<string, List<GameObject>> group in clones) {
			Console.WriteLine ("  " + group.Key + " x" + group.Value.Count + ":" + string.Concat (group.Value.ConvertAll (o => " " + Where (o))));
		}
	}

	static string Where (GameObject o) {
		// "0.##" prints at most two decimals and drops trailing zeros, so a position of 1.5, -2
		// shows as "(1.5, -2)".
		return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", o.transform.position.x, o.transform.position.y);
	}

	static string Looks (GameObject o) {
		string looks = "";
		Text text = o.GetComponent<Text> ();
		Image image = o.GetComponent<Image> ();
		// An Image's sprite takes precedence over a SpriteRenderer's. The ?. gives null when the
		// object has neither.
		Sprite sprite = image != null ? image.sprite : o.GetComponent<SpriteRenderer> ()?.sprite;
		if (text != null) {
			looks += " text \"" + text.text + "\"";
		}
		if (sprite != null) {
			looks += " sprite " + sprite.name;
		}
		if (image != null) {
			looks += " fill " + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
		}
		return looks;
	}
}
