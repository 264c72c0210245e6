using UnityEngine;

public class explosion_popup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Destroyed 2 seconds after it starts.
		Destroy (gameObject,2);
	}
}
