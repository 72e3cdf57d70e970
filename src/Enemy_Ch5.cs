/*
 * Drives an enemy that moves diagonally across the screen and bounces between its sides. Start
 * caches components and picks a vertical speed from the difficulty. Each Update sets the draw
 * order relative to the player, then measures how far the sprite's edges are from the camera's
 * side edges, then sets velocity from those gaps and the upper flag. Wall triggers toggle upper to
 * reverse the vertical direction, and pausing zeroes velocity every frame.
 */
using UnityEngine;

public class Enemy_Ch5 : MonoBehaviour
{
    float bodySizeX;
    float camSizeX;

    float borderRight;
    float borderLeft;

    float SpeedMoveUp;

    bool upper = true;

    Transform player;
    Rigidbody2D rb;
    SpriteRenderer sr;
    Camera mainCam;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;

        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        mainCam = Camera.main;

        DifficultyManager();
    }

    // Update is called once per frame
    void Update()
    {
        LayoutManager();
        WallDetect();
        Move();
    }

    void WallDetect()
    {
        bodySizeX = sr.sprite.bounds.size.x;
        // Camera half-width in world units: orthographicSize is half the view height, scaled by
        // the aspect ratio; size 5 at 1920x1080 gives about 8.89.
        camSizeX = mainCam.orthographicSize * Screen.width / Screen.height;

        // Gap from the sprite's right edge to the right screen edge, and below from its left edge
        // to the left edge. For example, x 8, width 1 and half-width 8.89 give 8+0.5-8.89 = -0.39.
        borderRight = transform.position.x + bodySizeX * 0.5f - camSizeX;
        borderLeft = transform.position.x - bodySizeX * 0.5f + camSizeX;

        // Taken as absolute values, so only closeness to an edge matters, on either side of it;
        // the example above becomes 0.39.
        if (borderRight < 0)
            borderRight = -borderRight;
        if (borderLeft < 0)
            borderLeft = -borderLeft;
    }

    void DifficultyManager()
    {
        // Any other Difficulty value leaves SpeedMoveUp at 0, so the enemy moves only sideways.
        switch(GlobalData.Difficulty)
        {
            case "Easy":
                SpeedMoveUp = Random.Range(0.8f, 1.1f);
                break;
            case "Normal":
                SpeedMoveUp = Random.Range(1.1f, 1.5f);
                break;
            case "Hard":
                SpeedMoveUp = Random.Range(1.5f, 1.8f);
                break;
        }
    }

    void LayoutManager()
    {
        // Equal heights leave the previous sorting order unchanged.
        if(transform.position.y > player.position.y)
        {
            sr.sortingOrder = -1;
        }
        else if(transform.position.y < player.position.y)
        {
            sr.sortingOrder = 1;
        }
    }

    void Move()
    {
        if (GlobalData.OnPause)
        {
            rb.velocity = Vector2.zero;
            return;
        }

        // Within 0.1 units of the left edge the enemy turns right, and near the right edge it
        // turns left; flipX then doubles as the direction state read below.
        if(borderLeft <= 0.1f)
        {
            sr.flipX = false;
        }
        else if (borderRight <= 0.1f)
        {
            sr.flipX = true;
        }


        if (sr.flipX == false)
        {
            if (upper)
                rb.velocity = new Vector2(1, SpeedMoveUp);
            else
                rb.velocity = new Vector2(1, -SpeedMoveUp);
        }
        else if (sr.flipX == true)
        {
            if (upper)
                rb.velocity = new Vector2(-1, SpeedMoveUp);
            else
                rb.velocity = new Vector2(-1, -SpeedMoveUp);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Wall")
        {
            upper = !upper;
        }
    }
}
