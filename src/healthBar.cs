/*
 * Tracks the player's health, lives, shield and pickups from 2D trigger contacts. OnTriggerEnter2D
 * hands every collider to five handlers, each of which filters by tag or name. Bullet hits drain
 * health through TruMau, while boss or enemy-ship contact costs a whole life through Mang. Mang
 * either respawns the player after a second with a fresh 4-second shield, or, at zero lives, shows
 * the lost popup, resets saved prefs and destroys the player. Shared state lives in
 * ManagerController.Instance (cur_Health, isShowWin, SumEmeny) and PlayerControler.Ins (score,
 * weapon id, status), which Start expects to exist already.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class healthBar : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so other scripts can reach this component once it has woken.
	/// </summary>
	public static healthBar Instance;
	public GameObject Bar;
	public GameObject Rocketobj;
	public Text mangText;
	public Text level;
	public Text ScorePlayer;
	public Text ScorePlayerLost;
	public Text highScore;
	public float max_Health = 100f;
	public float calhealth;
	public GameObject ExplosionEnemy;
	public GameObject popUpLost;
	public GameObject ExplosionPlayer;
	public GameObject ExplosionStar;
	public GameObject ExplosionItem;
	public GameObject ExplosionDinhDan;
	public GameObject ExplosionLost;
	public int mang=4;
	public bool statusBaoVe;
	public GameObject Baoveobj;
	public int ScoreValueStar=5;
    void Awake()
    {
        Instance = this;
    }
	void Start()
	{
		level.text=ManagerController.Instance.levelgame.ToString();
		// Lives are saved under the "mang" key across scene loads, with 4 used when no value is
		// stored.
		mang=PlayerPrefs.GetInt ("mang",4);
			ShowMang ();
		Rocketobj.SetActive (false);
		Baoveobj.SetActive (false);
		// Each level begins with the 4-second shield active.
		ShowprotectedBaove ();
		ManagerController.Instance.cur_Health=max_Health;
	}
		
	public void ShowDiem() {
		ScorePlayer.text = PlayerControler.Ins.ScorePlayer.ToString();
	}
	//Tru mau
	void TruMau() {
			// With max_Health 100, the first hit leaves 50 and a half-filled bar (0.5), and the
			// second leaves 0, which calls Mang.
			ManagerController.Instance.cur_Health -= 50;
			calhealth = ManagerController.Instance.cur_Health / max_Health;
			setHealthBar(calhealth);
			// Neu mau bang 0 thi unactive object
			if (ManagerController.Instance.cur_Health <= 0) {
				Mang();
			}
	}
	public void setHealthBar(float myHealth) {
		Bar.GetComponent<Image>().fillAmount = myHealth;
	}
	public void setHealthBarDefault() {
		// Image.fillAmount is clamped to 0..1, so 100 simply shows a full bar.
		Bar.GetComponent<Image>().fillAmount = 100f;
	}
	//player cham voi Enemy and Boss
	void OnTriggerEnter2D(Collider2D other)
    {
		// Every handler sees every collider, and each one checks for its own tag or name.
		PlayerChamEnemy(other);
		PlayerChamBoss(other);
		PlayerChamDanEnemy(other);
		PlayerChamQua(other);
		PlayerChamVatPham(other);
    }
	void PlayerChamVatPham(Collider2D other)
	{
		// Once the win screen is up, pickups are ignored.
		if(!ManagerController.Instance.isShowWin)
		{
			// This item is matched by a substring of its name, not by its tag.
			if(other.gameObject.name.Contains("TangRocket"))
			{
				Instantiate(ExplosionItem,this.transform.position,this.transform.rotation);
				Showprotected ();
				other.gameObject.Recycle();
			}
			if (other.gameObject.tag.Equals ("MangBaove")) {
				Instantiate(ExplosionItem,this.transform.position,this.transform.rotation);
				other.gameObject.Recycle();
				ShowprotectedBaove ();
			}
			if (other.gameObject.tag.Equals ("StarDiem")) {

				PlayerControler.Ins.ScorePlayer+=ScoreValueStar;
				Instantiate(ExplosionStar,this.transform.position,this.transform.rotation);
				ShowDiem ();
				other.gameObject.Recycle();
			}
		}

	}
	void PlayerChamQua(Collider2D other)
	{
		if(other.gameObject.tag.Equals("ItemQua"))
		{
				Instantiate(ExplosionItem,this.transform.position,this.transform.rotation);

				// If the item's ID matches the current weapon id, weapon status rises by one, up
				// to a maximum of 4. Otherwise the player switches weapon and keeps the current
				// status. For example, with id 1 and status 2, an ID 1 item gives status 3, while
				// an ID 0 item gives id 0 with status still 2.
				if (other.gameObject.GetComponent<itemDanControl>().ID == 0) {
					if ((PlayerControler.Ins.id == 0) && (PlayerControler.Ins.status < 4) ){
						PlayerControler.Ins.status += 1;
					} else {
						PlayerControler.Ins.id = 0;
					}
				}
				else if (other.gameObject.GetComponent<itemDanControl>().ID == 1) {
					if ((PlayerControler.Ins.id == 1) && (PlayerControler.Ins.status < 4)) {
						PlayerControler.Ins.status += 1;
					} else {
						PlayerControler.Ins.id = 1;
					}
				}
				else if (other.gameObject.GetComponent<itemDanControl>().ID == 2) {
					if ((PlayerControler.Ins.id == 2) && (PlayerControler.Ins.status < 4) ){
						PlayerControler.Ins.status += 1;
					} else {
						PlayerControler.Ins.id = 2;
					}
				}
				// An ID 3 item raises status regardless of weapon, again capped at 4.
				if (other.gameObject.GetComponent<itemDanControl>().ID == 3) {
					if (PlayerControler.Ins.status <= 3) {
						PlayerControler.Ins.status += 1;
					}
				}
				Destroy(other.gameObject);
		}
	}
	void PlayerChamDanEnemy(Collider2D other)
	{
		if(!ManagerController.Instance.isShowWin)
		{
			// While the shield is up, the bullet does no damage and is left in play.
			if ((other.gameObject.tag == "DanEnemy")&&(!statusBaoVe))
			{
				ExplosionDinhDan.Spawn (this.transform.position,this.transform.rotation);
				TruMau ();
				ShowMang ();
				other.gameObject.Recycle();
			}
		}
	}
	void PlayerChamBoss(Collider2D other)
	{
		// Boss contact is not gated by isShowWin and costs a full life.
		if ((other.gameObject.tag == "Boss_1") && (!statusBaoVe))
		{
			calhealth = 0f;
			Instantiate(ExplosionPlayer, transform.position, transform.rotation);
		
			Mang ();
			ShowMang ();
		}
	}
	void PlayerChamEnemy(Collider2D other)
	{
		if (!ManagerController.Instance.isShowWin) {
			// Ramming an enemy ship costs a life but still removes the ship from SumEmeny, and
			// ShowWin is then called so that kill counts.
			if (other.gameObject.tag == "enemyShip" && (!statusBaoVe)) {
				calhealth = 0f;
				Instantiate(ExplosionPlayer, transform.position, transform.rotation);
				GetComponent<SpriteRenderer>().sprite = Resources.Load("player", typeof(Sprite)) as Sprite;
				Mang ();
				ShowMang ();
				Destroy (other.gameObject);
				ManagerController.Instance.SumEmeny--;
				ManagerController.Instance.ShowWin();
			}
		}
	}
	void Showprotected()
	{
		Rocketobj.SetActive (true);
		// Cancelling first means a repeat pickup restarts the 8-second timer, so the earlier timer
		// cannot hide the rocket early.
		CancelInvoke("Hideprotected");
		Invoke("Hideprotected",8f);
	}
	void Hideprotected()
	{
		Rocketobj.SetActive (false);
	}
	// hien thi Mang
	public void  ShowMang()
	{
		mangText.text=mang.ToString();
	}
	//active player Sau khi bi gi do va~n dang co  mang
	void ActivePlayer()
	{
		this.gameObject.SetActive (true);
		this.gameObject.transform.position =new Vector3 (0.0f,-2.5f,0);
	}
	//player bi gi
	void Mang()
	{
		// Losing a life hides the player; for example, a drop from 1 to 0 takes the game-over
		// branch.
		mang--;
		this.gameObject.SetActive (false);
		ShowMang ();
		if(mang<=0)
		{
			ShowMang ();
			ScorePlayerLost.text = PlayerControler.Ins.ScorePlayer.ToString();
			highScore.text=PlayerPrefs.GetInt("HighScore").ToString();
			ManagerController.Instance.isShowGameOver=true;
			ExplosionLost.Spawn();
			popUpLost.SetActive(true);
			// Resets the saved weapon and lives, so the next run starts from 4 lives.
			PlayerPrefs.SetInt ("statusDan",1);
			PlayerPrefs.SetInt ("mang",4);
			PlayerPrefs.SetInt ("idDan",1);
			Destroy(this.gameObject);
			if(ManagerAds.managerAds!=null)
			{
				ManagerAds.managerAds.ShowAdmobFull();
			}
		}
		else
		{
			Instantiate(ExplosionPlayer, transform.position, transform.rotation);
			Invoke ("ActivePlayer", 1.0f);
			ShowprotectedBaove ();
			// Each lost life lowers the weapon status by one, but never below 1.
			if (PlayerControler.Ins.status > 1) {
				PlayerControler.Ins.status -= 1;
			}
		
			ManagerController.Instance.cur_Health = max_Health;
			setHealthBarDefault ();
		}

	}

	void ShowprotectedBaove()
	{
		Baoveobj.SetActive (true);
		// The damage handlers check this flag to skip hits.
		statusBaoVe = true;
		CancelInvoke("HideprotectedBaove");
		Invoke("HideprotectedBaove",4f);
	}
	void HideprotectedBaove()
	{
		Baoveobj.SetActive (false);
		statusBaoVe = false;
	}
}
