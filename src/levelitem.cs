/*
 * Level-select button whose GameObject name is parsed as the level number. A click saves that
 * level and loads scene "Lever1" only when the number is at most the saved MaxLevel, which
 * defaults to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelitem : MonoBehaviour {
	private int MaxLevel;
	// Use this for initialization
	void Start () {
		this.GetComponent<Button>().onClick.AddListener (itemlevelclick);
	}
		
	void itemlevelclick()
	{
		MaxLevel = PlayerPrefs.GetInt ("MaxLevel", 1);
		if (System.Convert.ToInt32 (this.name) <=MaxLevel) {
			ManagerSound.Ins.PlaySoundButton ();
			PlayerPrefs.SetInt ("statusDan", 1);
			PlayerPrefs.SetInt ("levelgame", System.Convert.ToInt32 (this.name));
			SceneManager.LoadScene ("Lever1");
		}
	}

}
