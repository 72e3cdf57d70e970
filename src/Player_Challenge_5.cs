/*
 * While the mouse is held, the player eases toward the cursor's x position and faces its direction
 * of travel; touching an Enemy trigger pauses play and ends the game.
 */
using UnityEngine;

public class Player_Challenge_5 : MonoBehaviour
{
	Camera mainCam;
	SpriteRenderer sr;
	Animator anim;
	Vector2 Speed;
	Vector2 _lastPos;

    
    void Start ()
    {
		sr = GetComponent<SpriteRenderer> ();
		mainCam = Camera.main;
		anim = GetComponent<Animator> ();
	}
   
    
    void Update()
    {
		PlayerFlip ();
		Move ();
	}
	void PlayerFlip() {
		Speed = ((Vector2)transform.position - _lastPos) / Time.deltaTime;
		_lastPos = transform.position;

		// A speed of zero sets flipX just as moving left does, so a still player keeps the
		// left-moving look.
		if (Speed.x <= 0) {
			sr.flipX = true;
		} else {
			sr.flipX = false;
		}
	}
	void Move() {
		if (GlobalData.OnPause) {
			return;
		}
		if (Input.GetMouseButton (0)) {
			// The lerp factor deltaTime*10 closes a share of the gap each frame, about a sixth at
			// 60 fps.
			transform.position = Vector2.Lerp (transform.position, new Vector2 (mainCam.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y), Time.deltaTime * 10);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Enemy") {
			if (GlobalData.OnPause) {
				return;
			}
			GlobalData.OnPause = true;
			anim.Play ("PlayerDeath_Ch1");
			FindObjectOfType<GameManager> ().GameOver ();
		}
	}
}
