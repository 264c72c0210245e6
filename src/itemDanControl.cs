/*
 * Falling pickup that moves down at speed units per second and destroys itself on touching the
 * Player-tagged object, while healthBar reads ID.
 */
using UnityEngine;

public class itemDanControl : MonoBehaviour {
	public int ID;
	public float speed=2f;

    // Update is called once per frame
    void Update () {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
