/*
 * Main menu controls. Start sets the sound icon from the global listener volume and wires the four
 * buttons, and Escape reuses the quit handler. The mute toggle keeps a local flag in step with
 * AudioListener pause and volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class HomeButton : MonoBehaviour {
	public Button BtnPlay;
	public Button BtnRate;
	public Button BtnSound;
	public Button BtnQuit;
	public GameObject PopupExit;
	bool isMuted;
	void Start () {  
		// Only a volume of exactly 0 counts as muted; a value such as 0.5 matches neither icon
		// branch and keeps the scene's sprite.
		isMuted = AudioListener.volume == 0;
		if (AudioListener.volume == 1) {
			BtnSound.GetComponent<Image>().sprite = Resources.Load("sound-on", typeof (Sprite)) as Sprite;
		} else if(AudioListener.volume == 0){
			BtnSound.GetComponent<Image>().sprite = Resources.Load("sound-off", typeof (Sprite)) as Sprite;
		}
		BtnPlay.onClick.AddListener (ActionBtnPlayClick);
		BtnRate.onClick.AddListener (ActionBtnRateClick);
		BtnSound.onClick.AddListener (ActionBtnSoundClick);
		BtnQuit.onClick.AddListener (ActionBtnQuitClick);
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ActionBtnQuitClick ();
		}
	}
	public void ActionBtnPlayClick ()  {
		ManagerSound.Ins.PlaySoundButton ();
		Application.LoadLevel ("MapLevel");
	}
	public void ActionBtnRateClick ()  {
		ManagerSound.Ins.PlaySoundButton ();
		Application.OpenURL ("https://play.google.com/store");
	}
	public void ActionBtnSoundClick ()  {
		ManagerSound.Ins.PlaySoundButton ();
		// The flag decides the direction: false mutes, true restores volume 1.
		if (!isMuted) {
			isMuted = true;
			AudioListener.pause = true;
			AudioListener.volume = 0;
			BtnSound.GetComponent<Image>().sprite = Resources.Load("sound-off", typeof (Sprite)) as Sprite;
		}
		else{
			isMuted =false;
			AudioListener.pause = false;
			AudioListener.volume =1;
			BtnSound.GetComponent<Image>().sprite = Resources.Load("sound-on", typeof (Sprite)) as Sprite;
		}
	}
	public void ActionBtnQuitClick ()  {
		ManagerSound.Ins.PlaySoundButton ();
		if (ManagerAds.managerAds!= null) {
			ManagerAds.managerAds.ShowAdmobFull ();
		}
		// Quitting only opens the confirmation popup here.
		PopupExit.SetActive (true);
	}
}
