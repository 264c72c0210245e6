// Stand-in for the object pool's extension methods: Spawn instantiates the prefab, Recycle takes
// the object out of play.
using UnityEngine;

public static class ObjectPool {
	public static GameObject Spawn (this GameObject prefab) {
		return Object.Instantiate (prefab);
	}
	public static GameObject Spawn (this GameObject prefab, Vector3 position, Quaternion rotation) {
		return Object.Instantiate (prefab, position, rotation);
	}
	public static void Recycle (this GameObject obj) {
		Object.Destroy (obj);
	}
}
