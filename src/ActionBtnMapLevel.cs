using UnityEngine;
using UnityEngine.UI;
public class ActionBtnMapLevel : MonoBehaviour {
	public Button BtnBack;
	// Use this for initialization
	void Start () {

		BtnBack.onClick.AddListener (ActionBtnBackClick);

	}
	// Update is called once per frame
	void Update()
	{
		// Escape (the Android back key) leaves without the button sound that the on-screen button
		// plays.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel ("Main Menu");
		}
	}
	public void ActionBtnBackClick ()  {
		ManagerSound.Ins.PlaySoundButton ();
		Application.LoadLevel ("Main Menu");
	}
}
