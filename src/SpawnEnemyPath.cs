/*
 * Spawns the level's enemies. On boss levels spawnEnemy spawns the boss; otherwise it starts a
 * repeating spawner and a shooting timer, both timed by level number. SpawnFromFile walks
 * ManagerController's grid row by row, counts each enemy into SumEmeny and sends it along a path
 * to its grid slot. After the last row, periodic dives fly listed enemies along a stored path and
 * then return them to their slots.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
public class SpawnEnemyPath : MonoBehaviour {
	public static SpawnEnemyPath Ins;
	public GameObject enemy;
	private float width;
	private float height;
	public static int Level = 1;
	public List<GameObject> listobj;
	public bool isCheck;
	int row =0;
	int coll =0;
	int spawnpathenemy;
	int tocdoenemy;
	// Use this for initialization
	void Start () {
		width = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		height = enemy.GetComponent<SpriteRenderer>().sprite.bounds.size.y+0.2f;
		// Only the first row uses a path index from 0 to 3; later rows draw new ones.
		spawnpathenemy = Random.Range (0, 4);
		spawnEnemy ();
	}

	public void spawnEnemy(){
		if (PlayerPrefs.GetInt("levelgame") == 8) {
			Invoke ("SinhBoss", 0);
		} else if (PlayerPrefs.GetInt ("levelgame") == 18) {
			Invoke ("SinhBoss", 0);
		} else if (PlayerPrefs.GetInt ("levelgame") == 28 ) {
			Invoke ("SinhBoss", 0);
		} else {
			// Later levels get a shorter travel duration and a shorter shooting interval; level 20
			// uses 8 and tries a shot every 0.8 s, and levels 8, 18 and 28 never reach this
			// branch.
			if (PlayerPrefs.GetInt ("levelgame") <= 4) {
				tocdoenemy = 10;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 1.4f);
			}
			if (PlayerPrefs.GetInt ("levelgame") <= 8 && PlayerPrefs.GetInt ("levelgame") > 4) {
				tocdoenemy = 8;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 1.1f);
			}
			if (PlayerPrefs.GetInt ("levelgame") > 8 && PlayerPrefs.GetInt ("levelgame") <= 13) {
				tocdoenemy = 9;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 1f);
			}
			if (PlayerPrefs.GetInt ("levelgame") > 13 && PlayerPrefs.GetInt ("levelgame") <= 18) {
				tocdoenemy = 7;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 0.9f);
			}
			if (PlayerPrefs.GetInt ("levelgame") > 18 && PlayerPrefs.GetInt ("levelgame") <= 23) {
				tocdoenemy = 8;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 0.8f);
			}
			if (PlayerPrefs.GetInt ("levelgame") > 23 && PlayerPrefs.GetInt ("levelgame") < 28) {
				tocdoenemy = 9;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 0.7f);
			}
			if (PlayerPrefs.GetInt ("levelgame") > 28) {
				tocdoenemy = 7;
				InvokeRepeating ("SpawnFromFile", 0.5f, 0.3f);
				InvokeRepeating ("DanEnemy", 2f, 0.4f);
			}
		}
	}
	public void SpawnFromFile()
	{
		// The grid value at [row][coll] picks the prefab, so every value must be a valid index
		// into listQuaiPrefab.
		GameObject obj = ManagerController.Instance.listQuaiPrefab [ManagerController.Instance.listInt [row][coll]].Spawn ();
		ManagerController.Instance.SumEmeny++;
		obj.GetComponent<EnemyShip> ().Row = row;//cac chi so cac hang
		obj.GetComponent<EnemyShip> ().Col = coll;//cac chi so cac cot
		EnemyPath (obj, new Vector3 (-1.5f, 2.75f, 0),spawnpathenemy,tocdoenemy);
		coll++;
		if(coll >= ManagerController.Instance.listInt [row].Count)
		{	
			row++;
			coll = 0;
			if (PlayerPrefs.GetInt ("levelgame") <= 4) {
				// Later rows on levels 1 to 4 draw path indices 5 to 9; on other levels they draw
				// 0 to 9.
				spawnpathenemy = Random.Range (5, 10);
			} else {
				spawnpathenemy = Random.Range (0, 10);
			}
			// After the last row the spawner stops, and dives start 10 s later and repeat every 13
			// s.
			if (row >= ManagerController.Instance.listInt.Count) {
				InvokeRepeating ("RandomEnemyBay", 10f, 13f);
				CancelInvoke ("SpawnFromFile");
			}
		}
	}
	void SinhBoss(){
		ManagerController.Instance.listQuaiPrefab [ManagerController.Instance.listInt [row][coll]].Spawn (transform.position, transform.rotation);
		ManagerController.Instance.SumBoss++;
		coll++;
		if(coll >= ManagerController.Instance.listInt [row].Count)
		{	
			row++;
			coll = 0;
			if (row >= ManagerController.Instance.listInt [coll].Count) {
				CancelInvoke ("SinhBoss");
			}
		}
	}
	void EnemyPath(GameObject obj, Vector3 vitri, int pathIndex, float duration){
		// The slot is column times width to the right and row times height (sprite height plus
		// 0.2) down from (-1.5, 2.75); with width 0.5 and height 0.6, row 1, column 2 lands at
		// (-0.5, 2.15).
		obj.GetComponent<EnemyShip> ().DiChuyen (new Vector3 (coll * width, -row * height) + vitri, pathIndex, duration);
		listobj.Add (obj);
	}
	void Dichuyen(GameObject obj,Vector3 vitri){
		int Col = obj.GetComponent<EnemyShip> ().Col;
		int Row = obj.GetComponent<EnemyShip> ().Row;
		// Sends a diving enemy back to its own slot from the Row and Col stored at spawn, by the
		// same formula as EnemyPath.
		obj.transform.DOMove (new Vector3(Col * width, -Row * height) + vitri, 1.0f, false);
	}
	public void DanEnemy(){
		// Integer Random.Range excludes the maximum, so ran is 1 or 2 and a shot is tried on about
		// half the ticks.
		int ran = Random.Range (1, 3);
		if (ran == 2) {
			int value = Random.Range (0, listobj.Count);
			if (listobj [value] != null) {
				listobj [value].GetComponent<EnemyShip> ().SpawnDanEnemy ();
			}else{
				this.DanEnemy ();
			}
			
		}
	}
	void RandomEnemyBay(){
		// The four dives in one call all share this path.
		int valueluatchon = Random.Range (0, 4);
		for(int i =1;i<5;i++){
			if (ManagerController.Instance.SumEmeny > 0) {
				int valuer = Random.Range (0, listobj.Count);
				if (listobj [valuer] != null) {
					GameObject obj = listobj [valuer];
					// VPath is filled only on non-boss levels, so dives use the enemy path set.
					obj.transform.DOPath (ManagerController.Instance.VPath [valueluatchon], 10f, PathType.CatmullRom, PathMode.TopDown2D, 1).OnComplete(() => {
						Dichuyen(obj,new Vector3(-1.5f, 2.75f, 0));
					});
				} else {
					listobj.RemoveAt (valuer);
				}
			}else{
				CancelInvoke ("RandomEnemyBay");
			}		
		}
	}
}
