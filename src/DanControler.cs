using UnityEngine;

/// <summary>
/// Player bullet that moves up along its own local axis and carries the damage it deals.
/// </summary>
public class DanControler : MonoBehaviour {
	public static DanControler Instance;
	public int scoreDan;
	public float speed=2;

	/// <summary>
	/// Each new bullet overwrites the shared Instance, so only the latest one is reachable through
	/// it.
	/// </summary>
	void Awake(){Instance = this;}
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector2.up*speed*Time.deltaTime);
	}

	
}
