using UnityEngine;

public class explosions_script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays its sound on start and is recycled one second later.
		GetComponent<AudioSource> ().Play ();
		Invoke ("Destroyobj", 1);
	}

	void Destroyobj () 
	{
		gameObject.Recycle ();
	}
}
