/*
 * When the player touches it, sets ManagerController's health to the bar's maximum, resets the bar
 * and destroys itself.
 */
using UnityEngine;

public class TangMau : MonoBehaviour {

	void  OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player") {
			ManagerController.Instance.cur_Health = healthBar.Instance.max_Health;
			healthBar.Instance.setHealthBarDefault ();
			Destroy (gameObject);
		}
	}
}
