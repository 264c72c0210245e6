using UnityEngine;

public class explosions_script : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Plays its sound each time it is spawned, from the pool too, and is recycled one second
		// later.
		GetComponent<AudioSource> ().Play ();
		Invoke ("Destroyobj", 1);
	}

	void Destroyobj () 
	{
		gameObject.Recycle ();
	}
}
