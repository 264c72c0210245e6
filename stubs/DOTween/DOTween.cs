// Stand-in for the DOTween tweening library: DOTweenPath, the path settings and the Transform
// tweens that the game calls. Tweens advance on scaled time once a frame (Engine.Frame).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public delegate void TweenCallback ();

	// A path drawn in the editor: its waypoints.
	public class DOTweenPath : MonoBehaviour {
		public List<Vector3> wps = new List<Vector3> ();
	}

	public class Tween {
		internal static readonly List<Tween> all = new List<Tween> ();
		Transform target;
		float duration, elapsed;
		Action<float> apply;
		TweenCallback complete;

		internal Tween (Transform target, float duration, Action<float> apply) {
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			all.Add (this);
		}
		public Tween OnComplete (TweenCallback action) {
			complete = action;
			return this;
		}
		// A tween whose object is destroyed is dropped without its OnComplete.
		internal static void UpdateAll () {
			foreach (Tween t in all.ToArray ()) {
				if (t.target == null) {
					all.Remove (t);
					continue;
				}
				t.elapsed += Time.deltaTime;
				float progress = t.duration > 0 ? Math.Min (1, t.elapsed / t.duration) : 1;
				t.apply (progress);
				if (progress >= 1) {
					all.Remove (t);
					if (t.complete != null) {
						Engine.Guard (() => t.complete ());
					}
				}
			}
		}
	}

	public static class ShortcutExtensions {
		// From the current position through the waypoints, at an even speed.
		public static Tween DOPath (this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution) {
			List<Vector3> points = new List<Vector3> { t.position };
			points.AddRange (path);
			float length = 0;
			for (int i = 1; i < points.Count; i++) {
				length += (points[i] - points[i - 1]).magnitude;
			}
			return new Tween (t, duration, progress => {
				float left = progress * length;
				for (int i = 1; i < points.Count; i++) {
					float step = (points[i] - points[i - 1]).magnitude;
					if (left <= step || i == points.Count - 1) {
						t.position = points[i - 1] + (points[i] - points[i - 1]) * (step > 0 ? Math.Min (1, left / step) : 1);
						return;
					}
					left -= step;
				}
			});
		}
		public static Tween DOMove (this Transform t, Vector3 endValue, float duration, bool snapping = false) {
			Vector3 start = t.position;
			return new Tween (t, duration, progress => t.position = start + (endValue - start) * progress);
		}
		public static Tween DOScale (this Transform t, float endValue, float duration) {
			Vector3 start = t.localScale;
			return new Tween (t, duration, progress => t.localScale = start + (new Vector3 (endValue, endValue, endValue) - start) * progress);
		}
	}
}
