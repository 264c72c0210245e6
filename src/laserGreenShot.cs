using UnityEngine;

public class laserGreenShot : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// The shot returns to the pool half a second after each spawn, from the pool too.
		Invoke("Destroyobj",0.5f);
	}
	
	void Destroyobj()
	{
		gameObject.Recycle();
	}
}
