using UnityEngine;

public class laserGreenShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The shot returns to the pool half a second after Start.
		Invoke("Destroyobj",0.5f);
	}
	
	void Destroyobj()
	{
		gameObject.Recycle();
	}
}
