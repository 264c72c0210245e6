/*
 * Drops pickups at this object's height and a random x within ±spawnValues.x. The first drop comes
 * after 1 to 14 s, then one every 30 to 39 s (picked once), until two minutes pass or the level
 * ends.
 */
using UnityEngine;
public class VatPhamQuaTang : MonoBehaviour {
	public Vector2 spawnValues;
	public GameObject Rocket;
	public GameObject TangMau;
	public GameObject TangBaove;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("QuaTang", Random.Range(1,15), Random.Range (30, 40));
		Invoke ("CancelQuatang", 120f);
	}
	private void CancelQuatang(){
		CancelInvoke ("QuaTang");
	}
	void Update(){
		if (ManagerController.Instance.isShowWin == true || ManagerController.Instance.isShowGameOver == true) {
			CancelQuatang ();
		}
	}
	public void QuaTang(){
		//Danlocdau
		int value = Random.Range (0, 100);
		Vector2 rocketPosition = new Vector2(Random.Range(-spawnValues.x, spawnValues.x), transform.position.y);
		if (PlayerPrefs.GetInt ("levelgame") >= 5 && PlayerPrefs.GetInt ("levelgame") < 30) {
			if (value < 20) {
				Rocket.Spawn (rocketPosition, Quaternion.identity);
			}
		}else if (PlayerPrefs.GetInt ("levelgame") < 5) {
			if (value < 10) {
				Rocket.Spawn (rocketPosition, Quaternion.identity);
			}
		}

		Vector2 tangMauPosition = new Vector2(Random.Range(-spawnValues.x, spawnValues.x), transform.position.y);
		if (value > 55) {
			TangMau.Spawn (tangMauPosition, Quaternion.identity);
		}

		//nhan ngau nhien vat thuong diem
		Vector2 tangBaovePosition = new Vector2 (Random.Range (-spawnValues.x, spawnValues.x), transform.position.y);
		if (value > 20 && value < 55) {
			 TangBaove.Spawn (tangBaovePosition, Quaternion.identity);
		}
	}

}
