/*
 * Rotating cannon enemy: every frame it moves the cannon to targetPos and turns it toward Player,
 * and every two unpaused seconds it plays a random pose and, half a second later, shakes the
 * camera, plays its sound and fires a bullet.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Challenge_6 : MonoBehaviour
{
	public GameObject Bullet;
	public Transform Cannon;
	public Transform Player;
	public Transform targetPos;
	public Transform FirePos;
	public Animator camAnim;
	public string NameAnimation;
	public float ZRot;

	float timerChangePose;
	float RotZ;

    void Update()
    {
		CannonTarget ();
		TargetPlayer ();
	}
	void CannonTarget() {
		if (GlobalData.OnPause) {
			return;
		}
		if (timerChangePose > 0) {
			timerChangePose -= Time.deltaTime;
		} else {
			ChangePose ();
			StartCoroutine (Attack ());
			timerChangePose = 2f;

		}
	}
	void ChangePose() {
		// The integer Range excludes its upper bound, so the pose is 1, 2 or 3, and the clip
		// played is NameAnimation followed by that digit.
		int _pose = Random.Range (1, 4);
		GetComponent<Animator> ().Play (NameAnimation + _pose);
	}
	void TargetPlayer() {
		Cannon.position = targetPos.position;
		Vector3 direction = Player.position - Cannon.position;
		direction.Normalize();
		// Example: a player straight above gives direction (0, 1) and RotZ 90.
		RotZ = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		// ZRot offsets the sprite's own angle; the parent's turn is taken off so the cannon aims in
		// world space.
		Cannon.localRotation = Quaternion.Euler (0, 0, RotZ + ZRot - Cannon.parent.eulerAngles.z);
	}
    IEnumerator Attack () {
        yield return new WaitForSeconds (0.5f);
		camAnim.Play ("CameraShake");
		GetComponent<AudioSource> ().Play ();
		GameObject _bullet = Instantiate (Bullet, FirePos.position, FirePos.rotation);
		_bullet.GetComponent<Rigidbody2D> ().AddForce (FirePos.up * 500);
		_bullet.transform.Rotate (0, 0, 15);
		Destroy (_bullet, 5);
	}
}
