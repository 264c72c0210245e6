/*
 * Turns around z by speed degrees each frame, so the spin rate depends on frame rate.
 */
using UnityEngine;

public class earthxoay : MonoBehaviour {
	public float speed;
	void Update () {
		transform.localEulerAngles -= new Vector3 (0, 0, 1) * speed;

		}
	}
