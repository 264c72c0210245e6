/*
 * While enabled, fires six rockets every 0.8 s, starting 0.5 s after enabling, and stops on
 * disable. Each rocket spawns at the launcher and moves over 0.5 s to a fixed point beside it,
 * three mirrored on each side.
 */
using UnityEngine;
using DG.Tweening;

public class DanRocket : MonoBehaviour {

	public GameObject rocket;

	void OnEnable() {
		InvokeRepeating("InstanceRocket",0.5f,0.8f);

	}
	void OnDisable()
	{
		CancelInvoke("InstanceRocket");
	}
	void InstanceRocket()
	{

		// Each target is taken from the launcher's position at spawn time, so the rockets do not
		// follow a launcher that moves later.
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(0.2f,-0.4f),0.5f);
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(0.6f,-0.4f),0.5f);
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(0.4f,-0.1f),0.5f);
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(-0.2f,-0.4f),0.5f);
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(-0.6f,-0.4f),0.5f);
		rocket.Spawn (transform.position,transform.rotation).transform.DOMove(transform.position+new Vector3(-0.4f,-0.1f),0.5f);

	}


}
