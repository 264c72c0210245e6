using UnityEngine;
using DG.Tweening;
public class PopUpWinDoMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Tweens scale to 1 over 0.3 s from the starting scale.
		transform.DOScale (1, 0.3f);
	}
	
}
