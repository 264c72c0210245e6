// Stand-in for the ad service: it shows no ad and prints that a full-screen ad was asked for.
using UnityEngine;

public class ManagerAds : MonoBehaviour {
	public static ManagerAds managerAds;
	void Awake () {
		managerAds = this;
	}
	public void ShowAdmobFull () {
		Debug.Log ("Ad: a full-screen ad was asked for");
	}
}
