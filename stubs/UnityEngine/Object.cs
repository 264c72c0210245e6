// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform):
// only the members that the game, the player and the tests call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		public virtual string name { get; set; }
		internal Object Copy () {
			Object o = (Object)MemberwiseClone ();
			o.id = ++lastId;
			return o;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode () { return id; }

		public static T Instantiate<T> (T original) where T : Object {
			// Only a GameObject can be cloned in this stub: a component original gives null from
			// the cast and then throws, while Unity clones the component's GameObject and returns
			// the matching component.
			Transform t = (original as GameObject).transform;
			return Instantiate (original, t.localPosition, t.rotation);
		}
		// The clone gets Awake and OnEnable at once if it is active.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject clone = Engine.Clone (original as GameObject, null);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.rotation = rotation;
			Engine.Refresh (clone);
			return clone as T;
		}
		/// <summary>
		/// Only a GameObject is queued for removal, so destroying a component does nothing here,
		/// while Unity removes that component from its GameObject.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			if (obj is GameObject go) {
				Engine.destroys.Add ((go, Time.time + t));
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene = true;
		internal bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) {
			active = value;
			Engine.Refresh (this);
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			Engine.Refresh (this);
			return c;
		}
		public T GetComponent<T> () where T : class {
			if (transform is T t) {
				return t;
			}
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}
		public static GameObject Find (string name) {
			return Engine.ActiveObjects ().Find (o => o.name == name);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.ActiveObjects ().FindAll (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, onEnabled, started;

		public void Invoke (string methodName, float time) {
			InvokeRepeating (methodName, time, -1);
		}
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Call { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke (string methodName) {
			foreach (Engine.Call call in Engine.invokes) {
				if (call.behaviour == this && call.method == methodName) {
					call.cancelled = true;
				}
			}
			Engine.invokes.RemoveAll (call => call.cancelled);
		}
	}

	public class Transform : Component, IEnumerable {
		public Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		// A parent's rotation and scale are ignored.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 localEulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}
		public void SetParent (Transform newParent) {
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = world;
			Engine.Refresh (gameObject);
		}
		public Transform FindChild (string name) {
			return children.Find (c => c.name == name);
		}
		public IEnumerator GetEnumerator () {
			return new List<Transform> (children).GetEnumerator ();
		}
		// Moves in the transform's own space: v is turned by its rotation.
		public void Translate (Vector3 v) {
			localPosition += rotation * v;
		}
	}
}
