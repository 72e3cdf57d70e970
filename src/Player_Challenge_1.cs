/*
 * Moves the player sideways toward the pointer while the mouse button is held, faces the sprite
 * along its motion, collects stars and handles game over.
 */
using UnityEngine;

public class Player_Challenge_1 : MonoBehaviour
{
    Camera mainCam;
    SpriteRenderer sr;
    Animator anim;

    Vector2 Speed;
    Vector2 _lastPos;

    void Start()
    {
        mainCam = Camera.main;
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }
    void Update()
    {
        Move();
        PlayerFlip();
    }

    void PlayerFlip()
    {

        // Speed comes from the displacement since the previous frame, so any motion turns the
        // sprite and standing still keeps the current facing.
        Speed = ((Vector2)transform.position - _lastPos) / Time.deltaTime;
        _lastPos = transform.position;

        if(Speed.x < 0)
            sr.flipX = true;
        else if(Speed.x > 0)
            sr.flipX = false;
    }

    void Move()
    {
        if (GlobalData.OnPause)
            return;

        if (Input.GetMouseButton(0))
        {
            transform.position = Vector2.Lerp(
            transform.position,
            new Vector2(mainCam.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y),
            Time.deltaTime * 15
            );
        }
    }
    
    public void GameOver()
    {
        // OnPause is set first, so Move and other scripts that check the pause stop before
        // GameManager runs its game over.
        GlobalData.OnPause = true;
        anim.Play("PlayerDeath_Ch1");
        FindObjectOfType<GameManager>().GameOver();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Star")
        {
            // The star count is kept in slot 0 of GameManager's Stars array.
            FindObjectOfType<GameManager>().Stars[0]++;
            GameObject.Find("StarSound").GetComponent<AudioSource>().Play();
            Destroy(collision.gameObject);
        }
    }
}
