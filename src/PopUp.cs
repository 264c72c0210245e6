using UnityEngine;
public class PopUp : MonoBehaviour {
	public bool paused;
	// Use this for initialization
	void Start () {
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Each call flips paused: timeScale 0 freezes scaled time and 1 resumes it.
	/// </summary>
	public void PauseScreen(){
		paused = !paused;
		if (paused)
		{
			Time.timeScale = 0;
		}
		else if(!paused)
		{
			Time.timeScale = 1;
		}
	}
}
