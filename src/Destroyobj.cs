/*
 * Works as a boundary trigger that removes each object leaving it: the five listed tags by Recycle
 * and every other tag by Destroy.
 */
using UnityEngine;

public class Destroyobj : MonoBehaviour {
	void OnTriggerExit2D(Collider2D other)
	{
				if (other.gameObject.tag == "DanEnemy") {
					other.gameObject.Recycle();
				} 
				else if (other.gameObject.tag == "DanPlayer") {
					other.gameObject.Recycle();
				}
				else if (other.gameObject.tag == "Rocket") {
					other.gameObject.Recycle();
				}
				else if (other.gameObject.tag == "StarDiem") {
					other.gameObject.Recycle();
				}
				else if (other.gameObject.tag == "enemyShip") {
					other.gameObject.Recycle();
				}else{
						Destroy (other.gameObject);
				}
	}
}
