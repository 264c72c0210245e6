// Stand-in for Unity's player loop: scene loading, the frame, the messages found by reflection,
// Invoke, Destroy and the trigger callbacks. The player and the tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The builders of the scenes, registered by the player under their names.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene, pendingScene;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(GameObject go, float due)> destroys = new List<(GameObject go, float due)> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool loading;

		internal class Call {
			public MonoBehaviour behaviour;
			public string method;
			public float due, rate;
			public bool cancelled;
		}

		// The objects of the scene that are active, in the order they were made.
		public static List<GameObject> ActiveObjects () {
			return objects.FindAll (o => o.inScene && !o.destroyed && o.activeInHierarchy);
		}

		// Takes an object and its children out of the scene: a prefab is not updated, found or woken.
		public static void Prefab (GameObject go) {
			go.inScene = false;
			objects.Remove (go);
			foreach (Transform child in go.transform.children) {
				Prefab (child.gameObject);
			}
		}

		// Runs one frame of dt seconds.
		public static void Frame (float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.onEnabled && !b.started) {
					b.started = true;
					Send (b, "Start");
				}
			}
			Triggers ();
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.onEnabled && b.started) {
					Send (b, "Update");
				}
			}
			foreach (Call call in invokes.ToArray ()) {
				if (!call.cancelled && call.due <= Time.time) {
					call.cancelled = call.rate < 0;
					call.due += call.rate;
					Send (call.behaviour, call.method);
				}
			}
			invokes.RemoveAll (call => call.cancelled);
			DG.Tweening.Tween.UpdateAll ();
			List<(GameObject go, float due)> due = destroys.FindAll (d => d.due <= Time.time);
			destroys.RemoveAll (d => d.due <= Time.time);
			foreach ((GameObject go, float _) in due) {
				DestroyNow (go);
			}
			objects.RemoveAll (o => o.destroyed);
			if (pendingScene != null) {
				LoadNow ();
			}
			Input.EndFrame ();
		}

		static void LoadNow () {
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			objects.Clear ();
			destroys.Clear ();
			invokes.Clear ();
			touching.Clear ();
			DG.Tweening.Tween.all.Clear ();
			scene = pendingScene;
			pendingScene = null;
			Debug.Log ("Scene loaded: " + scene);
			loading = true;
			scenes[scene] ();
			loading = false;
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null) {
					Refresh (go);
				}
			}
		}

		static void DestroyNow (GameObject go) {
			if (go.destroyed) {
				return;
			}
			MarkDestroyed (go);
			Refresh (go);
			go.transform.parent?.children.Remove (go.transform);
		}

		static void MarkDestroyed (GameObject go) {
			go.destroyed = go.transform.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
				invokes.RemoveAll (call => call.behaviour == c);
			}
			foreach (Transform child in go.transform.children) {
				MarkDestroyed (child.gameObject);
			}
		}

		// Awake (on the first activation) and OnEnable for behaviours that have come into play,
		// OnDisable for those that have left it.
		internal static void Refresh (GameObject go) {
			bool on = go.inScene && !go.destroyed && !loading && go.activeInHierarchy;
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour b && b.onEnabled != on) {
					if (on && !b.awoken) {
						b.awoken = true;
						Send (b, "Awake");
					}
					b.onEnabled = on;
					Send (b, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Refresh (child.gameObject);
			}
		}

		// A copy of the object, its children and each component's fields, not yet woken.
		internal static GameObject Clone (GameObject original, Transform parent) {
			GameObject go = new GameObject (original.name) { tag = original.tag, active = original.active };
			go.transform.localPosition = original.transform.localPosition;
			go.transform.rotation = original.transform.rotation;
			go.transform.localScale = original.transform.localScale;
			go.transform.parent = parent;
			parent?.children.Add (go.transform);
			foreach (Component c in original.components) {
				Component copy = (Component)c.Copy ();
				copy.gameObject = go;
				if (copy is MonoBehaviour b) {
					b.awoken = b.onEnabled = b.started = false;
				}
				go.components.Add (copy);
			}
			foreach (Transform child in original.transform.children) {
				Clone (child.gameObject, go.transform);
			}
			return go;
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in ActiveObjects ()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour b) {
						list.Add (b);
					}
				}
			}
			return list;
		}

		// Box overlaps between active colliders: OnTriggerEnter2D when two start to overlap,
		// OnTriggerExit2D when they stop.
		static void Triggers () {
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject go in ActiveObjects ()) {
				Collider2D c = go.GetComponent<Collider2D> ();
				if (c != null) {
					colliders.Add (c);
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
					Vector2 sa = colliders[i].size, sb = colliders[j].size;
					if (Math.Abs (a.x - b.x) * 2 < sa.x + sb.x && Math.Abs (a.y - b.y) * 2 < sa.y + sb.y) {
						now.Add ((colliders[i], colliders[j]));
					}
				}
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				if (!touching.Contains ((a, b))) {
					Meet (a, b, "OnTriggerEnter2D");
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching) {
				if (!now.Contains ((a, b))) {
					Meet (a, b, "OnTriggerExit2D");
				}
			}
			touching = now;
		}

		static void Meet (Collider2D a, Collider2D b, string message) {
			foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) }) {
				if (a.gameObject.destroyed || b.gameObject.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) {
					return;
				}
				foreach (Component c in self.gameObject.components.ToArray ()) {
					if (c is MonoBehaviour behaviour) {
						Send (behaviour, message, other);
					}
				}
			}
		}

		// Calls a message by name, private too. As in Unity, an exception is logged and the frame
		// goes on.
		internal static void Send (MonoBehaviour b, string name, object arg = null) {
			if (!methods.TryGetValue ((b.GetType (), name), out MethodInfo m)) {
				m = methods[(b.GetType (), name)] = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m != null) {
				Guard (() => m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg }));
			}
		}

		internal static void Guard (Action action) {
			try {
				action ();
			} catch (Exception e) {
				Debug.LogException (e is TargetInvocationException ? e.InnerException : e);
			}
		}
	}
}
