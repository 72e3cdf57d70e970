/*
 * Runs the jumping player. Horizontal motion follows the held pointer, releasing the button while
 * grounded jumps in the facing direction, and touching an enemy knocks the body away spinning
 * while GameManager ends the round. IsGround is set and cleared by collisions with "Ground"; it
 * gates jumping and picks between the two sprites. _death blocks movement and jumping, and a
 * shadow tracks x beneath the player and fades with height.
 */
using UnityEngine;

public class Player_Challenge_4 : MonoBehaviour
{
    public Transform Shadow;
    public Sprite[] PlayerSprite;

    Rigidbody2D rb;
    Camera mainCam;

    Vector2 Speed;
    Vector2 _lastPos;

    SpriteRenderer sr;

    bool _death;
    bool IsGround;

    void Start()
    {
        mainCam = Camera.main;
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // PlayerFlip runs before Move, so facing reflects the previous frame's motion.
        PlayerFlip();
        Move();
        Jump();
        ShadowManager();

        if (_death)
            transform.Rotate(0,0,25f);

        // PlayerSprite[0] is shown on the ground and [1] in the air, so the array needs two
        // entries.
        if (IsGround) sr.sprite = PlayerSprite[0];
        else if (!IsGround) sr.sprite = PlayerSprite[1];
    }

    void ShadowManager()
    {
        Shadow.transform.position = new Vector2(transform.position.x, Shadow.transform.position.y);
        // The shadow fades by 0.5 per unit of height and is fully clear 1.4 units above it.
        Shadow.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.7f - (Vector2.Distance(transform.position, Shadow.transform.position)) * 0.5f);
    }

    void Move()
    {
        if (GlobalData.OnPause)
            return;

        if (_death)
            return;

        if (Input.GetMouseButton(0))
        {

            transform.position = Vector2.Lerp(
                transform.position,
                new Vector2(mainCam.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y),
                Time.deltaTime * 10
                );
        }
        

    }

    void PlayerFlip()
    {
        Speed = ((Vector2)transform.position - _lastPos) / Time.deltaTime;
        _lastPos = transform.position;

        if (Speed.x < 0)
            sr.flipX = true;
        else if (Speed.x > 0)
            sr.flipX = false;
    }

    void Jump()
    {
        if (GlobalData.OnPause)
            return;

        if (!IsGround)
            return;
        if(_death) return;
        // The jump fires on button release, so ending a drag while grounded also jumps in the
        // facing direction.
        if (Input.GetMouseButtonUp(0))
        {
            if (!sr.flipX)
                rb.AddForce(new Vector2(90, 175f));
            else
                rb.AddForce(new Vector2(-90, 175f));
        }
    }

    void Death()
    {
        _death = true;

        // The knock-back pushes up and opposite to the facing direction.
        if (!sr.flipX)
            rb.AddForce(new Vector2(-600, 600));
        else
            rb.AddForce(new Vector2(600, 600));
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.tag == "Enemy")
        {
            if (GlobalData.OnPause)
                return;

            Death();
            FindObjectOfType<GameManager>().GameOver();
        }

        if(other.collider.tag == "Ground")
        {
            IsGround = true;
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        // Leaving any ground collider clears IsGround, even if the player still touches another
        // one.
        if(other.collider.tag == "Ground")
        {
            IsGround = false;
        }
    }
}
