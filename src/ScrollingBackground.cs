/*
 * Scrolls the texture vertically by speed per second of scaled game time.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {

	public float speed = 0.5f;
	void Update () {
		float newPos = Time.time * speed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (0f, newPos);
	}
}
