using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fires six rockets every 0.8 seconds while enabled, starting 0.5 seconds after it is enabled.
/// </summary>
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

		GameObject canon = rocket.Spawn (transform.position,transform.rotation);
		// Each rocket slides 0.5 seconds to its own offset below the launcher, three to each side
		// in mirror pairs, before its own movement takes over.
		canon.transform.DOMove(transform.position+new Vector3(0.2f,-0.4f),0.5f);
		GameObject canon1 = rocket.Spawn (transform.position,transform.rotation);
		canon1.transform.DOMove(transform.position+new Vector3(0.6f,-0.4f),0.5f);
		GameObject canon2 = rocket.Spawn (transform.position,transform.rotation);
		canon2.transform.DOMove(transform.position+new Vector3(0.4f,-0.1f),0.5f);
		GameObject canon3 = rocket.Spawn (transform.position,transform.rotation);
		canon3.transform.DOMove(transform.position+new Vector3(-0.2f,-0.4f),0.5f);
		GameObject canon4 = rocket.Spawn (transform.position,transform.rotation);
		canon4.transform.DOMove(transform.position+new Vector3(-0.6f,-0.4f),0.5f);
		GameObject canon5 = rocket.Spawn (transform.position,transform.rotation);
		canon5.transform.DOMove(transform.position+new Vector3(-0.4f,-0.1f),0.5f);

	}


}
