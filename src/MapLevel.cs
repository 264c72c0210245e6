using UnityEngine;

public class MapLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Loads "Main Menu"; the scene name must match exactly.
	/// </summary>
	public void Back(){
		Application.LoadLevel ("Main Menu");
	}
}
