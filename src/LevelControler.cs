/*
 * Names each level button on the map by its 1-based order under this transform and chooses a
 * locked, unlocked or current-play sprite from saved progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetNameLevel ();
	}
	// Set name level
	void SetNameLevel(){
		int i = 1;
		foreach (Transform child in transform) {
			child.name = i.ToString();
			foreach (Transform child2 in child) {
				child2.name = i.ToString();
				child2.gameObject.GetComponent<Text> ().text = i.ToString();
			}
			// With no saved MaxLevel the default 1 leaves only button 1 open; MaxLevel 3 locks
			// buttons 4 and up.
			if (i > PlayerPrefs.GetInt ("MaxLevel", 1)) {
				child.GetComponent<Image> ().sprite = Resources.Load ("lock", typeof(Sprite)) as Sprite;
				child.GetComponent<Image> ().SetNativeSize ();
			} else if (i <= PlayerPrefs.GetInt ("MaxLevel", 1)) {
				// An unsaved "levelgame" reads 0, which matches no button.
				if (i == PlayerPrefs.GetInt ("levelgame")) {
					child.GetComponent<Image> ().sprite = Resources.Load ("currentPlay", typeof(Sprite)) as Sprite;
					child.GetComponent<Image> ().SetNativeSize ();
				} else {
					child.GetComponent<Image> ().sprite = Resources.Load ("current-lv", typeof(Sprite)) as Sprite;
					child.GetComponent<Image> ().SetNativeSize ();
				}
			}
			i++;
		}
	}
}
