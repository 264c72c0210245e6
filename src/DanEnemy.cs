using UnityEngine;

public class DanEnemy : MonoBehaviour {
	public GameObject ExplosionDan;
	public float speed=2;
	public int healthDanEnemy;
	int max_HealthDanEnemy;
	
	void Awake () {
		max_HealthDanEnemy = healthDanEnemy;
	}
	// A bullet taken from the pool again starts with its full hit count.
	void OnEnable () {
		healthDanEnemy = max_HealthDanEnemy;
	}
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.down*speed*Time.deltaTime);
		// When the win screen shows, every enemy bullet blows up and is destroyed on its next
		// frame.
		if (ManagerController.Instance.isShowWin) {
			healthBar.Instance.ExplosionDinhDan.Spawn(transform.position,transform.rotation);
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "DanPlayer") {
			ExplosionDan.Spawn (transform.position,transform.rotation);
			DestroyDanEnemy ();
			// A player bullet is recycled on every hit, but this bullet is only recycled once its
			// hit count has run down.
			other.gameObject.Recycle ();

		}
		if (other.gameObject.tag == "Rocket") {
			ExplosionDan.Spawn (transform.position,transform.rotation);
			other.gameObject.Recycle ();
			// A rocket removes the bullet at once, whatever hit count it has left.
			gameObject.Recycle ();
			
		}
	}
	//giãm máu dan
	void DestroyDanEnemy()
	{
		// A bullet with healthDanEnemy = 2 takes two hits to reach 0, then is recycled on the
		// third.
		if (healthDanEnemy > 0) {
			healthDanEnemy--;
		}
		else if(healthDanEnemy <=0) {
			gameObject.Recycle ();
		}
	}
}
