// Stand-in for the rest of the Unity engine that the game calls: time, input, camera, sprites,
// resources, saved settings, the application, sound, logging, 2D colliders, scenes, events.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { Escape }

	// The player sets the touch and the keys; a key down and a release last one frame.
	public static class Input {
		public static Vector3 mousePosition;
		static bool held, released, escape;
		public static bool GetKeyDown (KeyCode key) { return escape; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonUp (int button) { return released; }
		public static void Touch (float x, float y) {
			held = true;
			mousePosition = new Vector3 (x, y);
		}
		public static void Release () {
			released = held;
			held = false;
		}
		public static void PressEscape () { escape = true; }
		internal static void EndFrame () { escape = released = false; }
	}

	// Orthographic, size 5, centred at (0,0), on a 720 x 1280 pixel screen.
	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.ActiveObjects ().Find (o => o.GetComponent<Camera> () != null)?.GetComponent<Camera> (); }
		}
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			return new Vector3 ((p.x / 720 - 0.5f) * 5.625f, (p.y / 1280 - 0.5f) * 10, p.z);
		}
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Sprite : Object {
		public Bounds bounds;
		public Sprite (string name, float width, float height) {
			this.name = name;
			bounds.size = new Vector3 (width, height);
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	// Reads the Resources folder beside the program: path.txt is a TextAsset, path.png a Sprite
	// sized from its header at 100 pixels a unit.
	public static class Resources {
		public static Object Load (string path) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			if (File.Exists (file + ".txt")) {
				return new TextAsset { name = path, text = File.ReadAllText (file + ".txt") };
			}
			if (File.Exists (file + ".png")) {
				byte[] png = File.ReadAllBytes (file + ".png");
				return new Sprite (path, BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (16)) / 100f, BinaryPrimitives.ReadInt32BigEndian (png.AsSpan (20)) / 100f);
			}
			return null;
		}
		public static Object Load (string path, Type type) {
			Object found = Load (path);
			return type.IsInstanceOfType (found) ? found : null;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue (key, out int value) ? value : defaultValue;
		}
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application {
		public static event Action quitting;
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene (name); }
		public static void OpenURL (string url) { Debug.Log ("Opened " + url); }
		public static void Quit () {
			Debug.Log ("Application.Quit");
			quitting?.Invoke ();
		}
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public int plays;
		public void Play () { plays++; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
		public static void LogException (Exception e) { Console.Error.WriteLine (e); }
	}

	public class HideInInspector : Attribute {
	}
}

namespace UnityEngine.SceneManagement {
	// Takes effect at the end of the frame.
	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			if (Engine.scenes.ContainsKey (sceneName)) {
				Engine.pendingScene = sceneName;
			} else {
				Debug.LogError ("Scene '" + sceneName + "' couldn't be loaded: no scene has that name");
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	// The player taps UI buttons by name, so a touch never lies over UI.
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		public bool IsPointerOverGameObject (int pointerId) { return false; }
	}
}
