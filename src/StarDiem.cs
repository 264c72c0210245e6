using UnityEngine;

public class StarDiem : MonoBehaviour {
	public float speed;
	public Vector3 _Starroi;
	// Use this for initialization
	void Start () {
		speed = Random.Range (2f, 3f);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves along _Starroi in local space, scaled by a speed of 2–3 picked once.
		transform.Translate (_Starroi * speed * Time.deltaTime);
	}
}
