using UnityEngine;

/// <summary>
/// Attaching this component adds no behaviour.
/// </summary>
public class MangBaoVe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
}
