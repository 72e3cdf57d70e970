/*
 * Controls an enemy that hops across the floor and ends the round when it touches the player. Each
 * Update first moves a shadow object beneath it and fades the shadow with height. Unless the game
 * is paused, it then measures the gaps to both screen edges, pushes the body back inward at an
 * edge, and spins it in the current direction. Ground triggers relaunch the enemy upward and
 * sideways, with the direction taken from _flip.
 */
using UnityEngine;

public class Enemy_Challenge_1 : MonoBehaviour
{
    GameObject ShadowCat;
    Rigidbody2D rb;
    SpriteRenderer sr;
    Camera mainCam;

    float bodySizeX;
    float camSizeX;

    float borderRight;
    float borderLeft;
    bool _flip = true;

    void Start()
    {
        // The lookup is by object name and happens once, so the shadow must already exist in the
        // scene at Start.
        ShadowCat = GameObject.Find("CatShadow");
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        mainCam = Camera.main;
    }


    void Update()
    {
        ShadowManager();

        if (GlobalData.OnPause)
        {
            // A Static body stops being simulated during the pause; every unpaused frame sets it
            // back to Dynamic.
            rb.bodyType = RigidbodyType2D.Static;
            return;
        }

        rb.bodyType = RigidbodyType2D.Dynamic;

        WallDetect();
        FlipManager();
    }

    void ShadowManager()
    {
        ShadowCat.transform.position = new Vector2(transform.position.x, ShadowCat.transform.position.y);
        // Alpha drops by 0.2 per world unit of distance: 0.7 at contact, 0.3 at 2 units, and fully
        // clear from 3.5 units.
        ShadowCat.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.7f - Vector2.Distance(transform.position, ShadowCat.transform.position) * 0.2f);
    }


    void WallDetect()
    {
        bodySizeX = sr.sprite.bounds.size.x;
        camSizeX = mainCam.orthographicSize * Screen.width / Screen.height;

        borderRight = transform.position.x + bodySizeX * 0.5f - camSizeX;
        borderLeft = transform.position.x - bodySizeX * 0.5f + camSizeX;

        if (borderRight < 0)
            borderRight = -borderRight;
        if (borderLeft < 0)
            borderLeft = -borderLeft;
    }

    void FlipManager()
    {
        if (borderRight < 0.1f)
        {
            // Applied every frame while the enemy is within 0.1 of the right edge, pushing it left
            // and down; _flip = true then makes ground bounces go left and the spin positive.
            rb.AddForce(new Vector2(-25, -15));
            _flip = true;
        }

        else if (borderLeft < 0.1f)
        {
            rb.AddForce(new Vector2(25, -15));
            _flip = false;
        }

        if (_flip)
            transform.Rotate(0, 0, 5);
        else
            transform.Rotate(0, 0, -5);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.tag)
        {
            case "Ground":
                if(_flip)
                {
                    // Horizontal velocity is zeroed before the launch force, so each hop starts
                    // from the same sideways speed.
                    rb.velocity = new Vector2(0, rb.velocity.y);
                    rb.AddForce(new Vector2(-100, 1200));
                }
                else
                {
                    rb.velocity = new Vector2(0, rb.velocity.y);
                    rb.AddForce(new Vector2(100, 1200));
                }
                break;
            case "Player":
                other.gameObject.GetComponent<Player_Challenge_1>().GameOver();
                break;
        }
    }
}
