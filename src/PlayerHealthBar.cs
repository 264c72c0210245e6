/*
 * Starts cur_health at max_health and takes 10 off every second after a one-second delay.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthBar : MonoBehaviour {

	public float max_health = 100f;
	public float cur_health;
	public GameObject healthaBar;
	void Start () {
		cur_health = max_health;
		InvokeRepeating ("PlayHealth", 1f, 1.0f);
	}
	private void PlayHealth(){
		cur_health -= 10f;
	}
	void Update () {
	}
}
