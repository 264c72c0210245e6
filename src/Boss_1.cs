/*
 * Runs a boss enemy that follows a random path, calls out a wave of escort ships, fires bullet
 * fans on a timer and loses health when player bullets or rockets hit it. Start begins three
 * repeating timers and builds a health bar that Update keeps beside the boss. The bar is not a
 * child of the boss, so it is destroyed along with it on death. Movement and the ship wave are
 * chained through a path tween's completion callback, and the wave shares the counter enemybos and
 * the last ship obj with the delayed fire call. Fire patterns are chosen by the level number saved
 * in PlayerPrefs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Boss_1 : MonoBehaviour {

		/// <summary>
		/// Fill image of the bar; setHealthBar writes the health fraction into its fillAmount.
		/// </summary>
		private Image Barboss;
		/// <summary>
		/// Root of the bar copy made in Start; it lives under the scene object named MauBoss rather
		/// than under the boss.
		/// </summary>
		private Transform mauboss;
		/// <summary>
		/// Escort ship prefab; each copy must carry EnemyShip, because DanEnemyBoss calls it
		/// through GetComponent.
		/// </summary>
		public GameObject enemyboss;
		/// <summary>
		/// DanEnemy and DanEnemy2 are fired by SpawnDanEnemy depending on the level; DanEnemy1 is
		/// fired only by SpawnDanEnemy2.
		/// </summary>
		public GameObject DanEnemy;
		public GameObject DanEnemy1;
		public GameObject DanEnemy2;
		public int ScoreValue;//điểm nhận được khi chết
		public int countDanEnemyboss=5;//số lượng enemyship sinh ra
		public float max_HealthBoss = 100;
		//--------------------
		int enemybos;
		/// <summary>
		/// Latest escort ship; every spawn overwrites it, and DanEnemyBoss reads it later.
		/// </summary>
		GameObject obj;
		/// <summary>
		/// Current health, starting at max_HealthBoss; the killing hit can push it below zero.
		/// </summary>
		float health_Boss;
		float health_Bar;
		//------------------
		void Start () {
				health_Boss =max_HealthBoss;
				// A path takes 10 s, the move to (0,1,0) takes 1 s, and ships start 1 s after the
				// path ends at 0.2 s steps. A wave of five therefore runs from 11 s to 11.8 s, and
				// the next path begins at 12 s.
				InvokeRepeating ("DiChuyenboss", 0, 12);
				//-----------
	
				mauboss =Object.Instantiate(ManagerController.Instance.thanhmauBoss ).transform;//	thanh máu bos			
				// GameObject.Find returns null when no active object named MauBoss exists, and
				// this line then throws.
				mauboss.SetParent (GameObject.Find ("MauBoss").transform);
				mauboss.localScale =new Vector3 (0.4f,1);
				// The first Update replaces this with a world position, so it only matters before
				// that frame.
				mauboss.localPosition =transform.position;
		 		// The bar prefab needs a direct child named healthBarBoss carrying an Image.
		 		Barboss = mauboss.FindChild ("healthBarBoss").GetComponent<Image> ();
				
//tạo đạn
				InvokeRepeating ("SpawnDanEnemy", 1, 3);
				// The 0.1 s offset makes the second fan follow just after the first, both every 3
				// s.
				InvokeRepeating ("SpawnDanEnemy2", 1.1f,3);
				
				
		}
		void Update () {
				// Keeps the bar 1 to the left of the boss and 0.7 above it each frame; Start
				// always runs before the first Update, so mauboss is set.
				mauboss.position=transform.position+new Vector3(-1,0.7f,0);
		}

		public void DiChuyenboss()
		{
				// Random.Range with ints excludes the max, so only paths 0 and 1 are picked; path
				// 2 is used by the escort ships.
				gameObject.transform.DOPath (ManagerController.Instance.VPathboss[Random.Range (0, 2)], 10, PathType.CatmullRom, PathMode.Full3D, 1)
				.OnComplete(()=>{
						// The return move and the wave start together, so the first ship appears 1
						// s later, when the boss has arrived.
						transform.DOMove(new Vector3(0,1,0),1);
						// SinhEnemyboss counts up from this value and cancels itself at
						// countDanEnemyboss, so without the reset later waves would spawn nothing.
						enemybos=0;
						InvokeRepeating("SinhEnemyboss",1,0.2f);
				});
		}
	
	//sinh đạn 1
	public void SpawnDanEnemy()
	{
		// Only levels 8, 18 and 28 fire from this method; at other levels only SpawnDanEnemy2
		// fires.
		if (PlayerPrefs.GetInt ("levelgame") == 8) {
			// One bullet keeps the boss's own rotation, and the six after it aim along x = 1, -1,
			// 2, -2, 4 and -4.
			DanEnemy.Spawn (transform.position,transform.rotation);
			// With a turn limit of 3 radians, RotateTowards reaches the target direction unless
			// the two vectors are more than 3 radians apart. Each heading is therefore set by the
			// constant vector, here (1,1,1), and the magnitude change of 0 keeps the length of the
			// boss position.
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(2f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-2f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(4f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-4f,1f,1f),3,0)));
			
		}
		if (PlayerPrefs.GetInt ("levelgame") == 18) {
			// Range(1,3) gives 1 or 2, so each volley has an even chance of the twelve-bullet
			// burst or the seven-bullet fan.
			int i = Random.Range (1, 3);
			if (i==1) {
				// Three groups of four spawn below the boss at x offsets 0.2, 0, -0.2 and 0. The
				// group at y -1 aims along (-1,1,1), the group at y -1.5 along (0,1,1), and the
				// second group at y -1 along (1,1,1).
				DanEnemy2.Spawn (transform.position+new Vector3(0.2f,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(-0.2f,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));			
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(0.2f,-1.5f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1.5f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));			
				DanEnemy2.Spawn (transform.position+new Vector3(-0.2f,-1.5f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));			
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1.5f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));			
				DanEnemy2.Spawn (transform.position+new Vector3(0.2f,-1f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(-0.2f,-1f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
				DanEnemy2.Spawn (transform.position+new Vector3(0,-1f,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));

			}
			else {
				// The same seven-bullet fan as level 8.
				DanEnemy.Spawn (transform.position,transform.rotation);
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(2f,1f,1f),3,0)));
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-2f,1f,1f),3,0)));
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(4f,1f,1f),3,0)));
				DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-4f,1f,1f),3,0)));
			
			}
		}
		if (PlayerPrefs.GetInt ("levelgame") == 28) {
			// Level 28 fires the fan plus six DanEnemy2 from two points, 1 right and 1 left of the
			// boss and 1 below it, each aiming along x = 1, 0 and -1.
			DanEnemy.Spawn (transform.position,transform.rotation);
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(2f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-2f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(4f,1f,1f),3,0)));
			DanEnemy.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-4f,1f,1f),3,0)));
			DanEnemy2.Spawn (transform.position+new Vector3(1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
			DanEnemy2.Spawn (transform.position+new Vector3(1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));
			DanEnemy2.Spawn (transform.position+new Vector3(1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
			DanEnemy2.Spawn (transform.position+new Vector3(-1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));			
			DanEnemy2.Spawn (transform.position+new Vector3(-1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(0f,1f,1f),3,0)));			
			DanEnemy2.Spawn (transform.position+new Vector3(-1,-1,0),Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));			
		}
	}
	//sinh đạn 2
	public  void SpawnDanEnemy2()
	{
		// This fan fires on every volley whatever the level, with the same headings as the
		// DanEnemy fan.
		DanEnemy1.Spawn (transform.position,transform.rotation);
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(1f,1f,1f),3,0)));
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-1f,1f,1f),3,0)));
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(2f,1f,1f),3,0)));
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-2f,1f,1f),3,0)));
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(4f,1f,1f),3,0)));
		DanEnemy1.Spawn (transform.position,Quaternion.LookRotation(Vector3.RotateTowards(transform.position,new Vector3(-4f,1f,1f),3,0)));
	}
		//------------------------
		//sinh enemyship theo boss
		void SinhEnemyboss()
		{
				// With countDanEnemyboss = 5, five ships spawn, one every 0.2 seconds.
				if (enemybos< countDanEnemyboss) {
						// Each ship starts at the boss and follows path 2 over 10 s.
						obj=enemyboss.Spawn(transform.position, Quaternion.identity);
						obj.transform.DOPath(ManagerController.Instance.VPathboss[2],10,PathType.CatmullRom,PathMode.Full3D,1);
						// Each ship schedules one fire call 2 s later. Because obj is replaced at
						// every spawn and five ships take 0.8 s, all five calls run after the last
						// spawn and act on the last ship.
						Invoke ("DanEnemyBoss", 2);
						enemybos++;
				} 
				else {
						// This stops the repeat started in DiChuyenboss's callback; the next
						// path's callback starts it again.
						CancelInvoke("SinhEnemyboss");
				}
		}
		//bắn đạn theo enemyboss
		void DanEnemyBoss()
		{
				// Range(0,3) gives 0, 1 or 2, so a call fires one time in three. A destroyed ship
				// compares equal to null, which skips the call.
				int i = Random.Range (0, 3);
				if (i == 2 && obj !=null) {
						obj.GetComponent<EnemyShip>().SpawnDanEnemy();
				}
		}
		//trừ máu boss
		void TruMauBoss(Collider2D other) //giảm máu
		{
				// A second bullet or rocket in the frame of its death finds the boss already dead.
				if (health_Boss<=0) {
						return;
				}
				// Damage is read from the bullet or rocket that hit.
				health_Boss-=other.GetComponent<DanControler>().scoreDan;
				// For example, with a max of 100, a hit of 15 leaves 85 and gives 0.85. A killing
				// hit can make the ratio negative, which Image.fillAmount clamps to 0.
				health_Bar=health_Boss/max_HealthBoss;
				setHealthBar(health_Bar);
				if (health_Boss<=0) {
						PlayerControler.Ins.ScorePlayer+=ScoreValue;
						healthBar.Instance.ShowDiem ();
						Destroy(gameObject);
						// The bar is not a child of the boss, so destroying the boss alone would
						// leave it on screen.
						Destroy(mauboss.gameObject);
						// Each boss killed lowers SumBoss by 10.
						ManagerController.Instance.SumBoss -=10;
						ManagerController.Instance.ShowWin ();
				}
		}

		//set thanh máu
		public void setHealthBar(float myHealth)
		{
				Barboss.fillAmount = myHealth;
		}
	
		void OnTriggerEnter2D(Collider2D other)
		{
		// Both tags take the same path. The hitting object must carry DanControler, because
		// TruMauBoss reads its damage; Destroy only removes the object at the end of the frame.
		if (other.gameObject.tag == "DanPlayer") {
			ManagerController.Instance.ExplosionDan.Spawn(transform.position,transform.rotation);
				TruMauBoss (other);
			Destroy(other.gameObject);
		}
		if (other.gameObject.tag == "Rocket") {
			ManagerController.Instance.ExplosionDan.Spawn(transform.position,transform.rotation);
				TruMauBoss (other);
			Destroy(other.gameObject);
		}
		}
}
