/*
 * Escape or the pause button freezes play by setting timeScale to 0 and stopping player movement;
 * btnResume reverses both.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {
	public bool checktrue;
	public Text ShowLevel;
	public GameObject popUpPause;
	void Start(){
		popUpPause.SetActive (false);
	}
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape))
			PauseScreen ();
	}
	public void PauseScreen(){
		// Both handlers do nothing once the win or game-over popup is up, so Escape has no effect
		// after the level ends.
		if (ManagerController.Instance.isShowGameOver == false && ManagerController.Instance.isShowWin == false) {
			if (ManagerAds.managerAds!= null) {
				ManagerAds.managerAds.ShowAdmobFull ();
			}
			ManagerSound.Ins.PlaySoundButton();
			checktrue = true;
			ShowLevel.text ="Level: " + PlayerPrefs.GetInt("levelgame").ToString();
			popUpPause.SetActive (true);
			PlayerControler.Ins.isPlay = false;
			// At timeScale 0, Invoke timers and scaled-time motion stop until btnResume sets it
			// back to 1.
			Time.timeScale = 0;
		}
	}
	public void btnResume(){
		if (ManagerController.Instance.isShowGameOver == false && ManagerController.Instance.isShowWin == false) {
			ManagerSound.Ins.PlaySoundButton();
			checktrue = false;
			Time.timeScale = 1;
			PlayerControler.Ins.isPlay = true;
			popUpPause.SetActive (false);
		}
	}
}
