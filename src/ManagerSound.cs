using UnityEngine;
/// <summary>
/// The scene's sound player: the buttons play their click through Ins.
/// </summary>
public class ManagerSound : MonoBehaviour {
	public static ManagerSound Ins;
	void Awake () {
		Ins = this;
	}
	public void PlaySoundButton () {
		GetComponent<AudioSource> ().Play ();
	}
}
