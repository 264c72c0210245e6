/*
 * Per-level state for the play scene. Awake publishes the instance, copies waypoints out of scene
 * paths (boss paths on levels 8, 18 and 28, enemy paths otherwise) and loads the level's spawn
 * grid from a text resource, which the spawner then reads while raising SumEmeny and SumBoss.
 * ShowWin checks those counters and the lives left, and the button handlers write player state to
 * PlayerPrefs before reloading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
public class ManagerController : MonoBehaviour {
	[HideInInspector]
	public static ManagerController Instance;
	public List<DOTweenPath> Paths;
	public List<Vector3[]> VPath;
	[HideInInspector]
	public bool isShowWin;
	[HideInInspector]
	public bool isShowGameOver;
	public List<DOTweenPath> Pathsboss;
	public List<Vector3[]> VPathboss;
	public List<GameObject> listQuaiPrefab;
	public GameObject popUpWIn;
	public int SumEmeny;
	public int SumBoss;
	public GameObject thanhmauBoss;
	public GameObject explosion_win;
	public GameObject ExplosionDan;
	public float cur_Health;
	public int levelgame = 1;
	public Text ScorePlayer;
	public Text HightScore;
	void Awake () {
		Instance = this;
		VPath = new List<Vector3[]>();
		VPathboss = new List<Vector3[]>();
		// These three numbers match the ones SpawnEnemyPath treats as boss levels.
		if (PlayerPrefs.GetInt ("levelgame") == 8 || PlayerPrefs.GetInt ("levelgame") == 18 || PlayerPrefs.GetInt ("levelgame") == 28) {
			Transform pathsBoss = GameObject.Find("Pathsboss").transform;
			foreach(Transform path in pathsBoss){
				DOTweenPath PathBoss = path.GetComponent<DOTweenPath>();
				// The waypoints go into plain arrays because the dive tween in SpawnEnemyPath
				// takes a Vector3[].
				Vector3[] vpath = new Vector3[PathBoss.wps.Count];
				for(int i =  0; i< PathBoss.wps.Count; i++)
				{
					vpath[i] = PathBoss.wps[i];
				}
				VPathboss.Add(vpath);
			}
		} else {
			Transform pathsEnemy = GameObject.Find ("PathsEnemy").transform;
			foreach (Transform path in pathsEnemy) {
				DOTweenPath Path = path.GetComponent<DOTweenPath> ();
				Vector3[] vpath = new Vector3[Path.wps.Count];
				for (int i = 0; i < Path.wps.Count; i++) {
					vpath [i] = Path.wps [i];
				}
				VPath.Add (vpath);
			}
		}
		levelgame = PlayerPrefs.GetInt("levelgame");
		// A missing or zero key gives 0, so play falls back to level 1 and loads resource
		// "level1".
		levelgame = levelgame > 0 ? levelgame : 1;
		CreatLevelData(levelgame);
	}
	void Start(){
		isShowWin = false;
		isShowGameOver = false;
	}
	public void btnNextLevel(){
		ManagerSound.Ins.PlaySoundButton();
		Time.timeScale = 1;
		// The += stores the next level in the field as well as saving it; weapon status, id and
		// lives carry over into the reloaded scene.
		PlayerPrefs.SetInt("levelgame",levelgame+=1);
		PlayerPrefs.SetInt("statusDan",PlayerControler.Ins.status);
		PlayerPrefs.SetInt("idDan",PlayerControler.Ins.id);
		PlayerPrefs.SetInt("mang",healthBar.Instance.mang);
		Application.LoadLevel ("Lever1");
	}
	public void btnRestartLevel(){
		if (ManagerAds.managerAds!= null) {
			ManagerAds.managerAds.ShowAdmobFull ();
		}
		ManagerSound.Ins.PlaySoundButton();
		Time.timeScale = 1;
		// A restart resets the weapon to status 1, id 2 and 4 lives, the same values used when
		// going back to the map.
		PlayerPrefs.SetInt("statusDan",1);
		PlayerPrefs.SetInt("idDan",2);
		PlayerPrefs.SetInt("mang",4);
		Application.LoadLevel ("Lever1");
	}
	public void btnLoadMapLever(){
		if (ManagerAds.managerAds!= null) {
			ManagerAds.managerAds.ShowAdmobFull ();
		}
		ManagerSound.Ins.PlaySoundButton();
		Time.timeScale = 1;
		PlayerPrefs.SetInt("statusDan",1);
		PlayerPrefs.SetInt("idDan",2);
		PlayerPrefs.SetInt("mang",4);
		Application.LoadLevel ("MapLevel");
	}
	public void ShowWin(){
		// A win needs both counters at zero and at least one life left.
		if (SumEmeny <= 0 && SumBoss <= 0 && healthBar.Instance.mang >0) {
			// MaxLevel only grows: clearing level 5 sets it to 6 unless it is already higher.
			if (PlayerPrefs.GetInt ("MaxLevel") <= levelgame+1) {
				PlayerPrefs.SetInt ("MaxLevel", levelgame+1);
			}
			Instantiate (explosion_win, transform.position, transform.rotation);
			Invoke ("popUpWin", 1.5f);
		}
	}
	private void popUpWin(){
		if (ManagerAds.managerAds!= null) {
			ManagerAds.managerAds.ShowAdmobFull ();
		}
		// The delayed popup is skipped if game over appeared during the 1.5 second wait.
		if (isShowGameOver == false) {
			isShowWin = true;
			ScorePlayer.text = PlayerControler.Ins.ScorePlayer.ToString ();
			if (PlayerControler.Ins.ScorePlayer > PlayerPrefs.GetInt ("HighScore")) {
				PlayerPrefs.SetInt ("HighScore", PlayerControler.Ins.ScorePlayer);
			}
			HightScore.text = PlayerPrefs.GetInt ("HighScore").ToString ();
			popUpWIn.SetActive (true);
		}
	}
	public List<List<int>> listInt;
	public void CreatLevelData(int level){
		listInt = new List<List<int>>();
		TextAsset _txt = Resources.Load("level"+level) as TextAsset;
		// Each line is a row and each comma-separated value is an index into listQuaiPrefab, so
		// "0,1,1" gives a row of three prefab indices; Convert.ToInt32 throws on any field that is
		// not an integer, such as an empty one.
		string[] datas = _txt.text.Split('\n');
		foreach (string data in datas)
		{
			string[] col = data.Split(',');
			List<int> _intCol = new List<int>();
			foreach (string value in col)
			{
				_intCol.Add(System.Convert.ToInt32(value));
			}
			listInt.Add(_intCol);
		}
	}
}
