using UnityEngine;
using DG.Tweening;
/// <summary>
/// Holds only an enemy reference and id; it runs no logic.
/// </summary>
public class Randomduongdi : MonoBehaviour {
	public GameObject enemy;
	public int IdEnemy;
	void Start () {
	}
	void Enemy(){
		
	}
	// Update is called once per frame
	void Update () {	
	}
}
