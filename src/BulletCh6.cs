/*
 * Bullet that, on hitting Ground or Player, spawns BoomEffect and removes itself; an unpaused
 * Player hit also ends the game.
 */
using UnityEngine;

public class BulletCh6 : MonoBehaviour
{
	public GameObject BoomEffect;
    
    void OnCollisionEnter2D(Collision2D other) {
		if (other.collider.tag == "Ground") {
			Instantiate (BoomEffect, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
		if (other.collider.tag == "Player") {

			Instantiate (BoomEffect, transform.position, Quaternion.identity);
			Destroy (gameObject);

			// Destroy is deferred to the end of the frame, so these lines still run.
			if (GlobalData.OnPause) {
				return;
			}
			FindObjectOfType<GameManager> ().GameOver ();
			other.gameObject.GetComponent<Animator> ().Play ("PlayerDeath_Ch1");
		}
	}
}
