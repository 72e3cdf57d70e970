/*
 * Moves one spawned enemy from its spawn point to a target spot, counts down to an attack that
 * ends the round, and removes the enemy after a bullet hit. Each frame, Update eases the enemy
 * toward newPos while it is alive, then runs OnDeath and Attack. A bullet hit or the attack itself
 * sets the shared Death flag, which switches the enemy from approaching and attacking to easing
 * back toward oldPos and being destroyed.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
    public Sprite impactSprite;
    public Vector2 oldPos;
    public Vector2 newPos;

    bool Death;

    public GameObject WarningImage;

    /// <summary>
    /// A hit enemy pauses for 0.25 s before it starts sliding back out.
    /// </summary>
    float TimerDeath = 0.25f;
    /// <summary>
    /// Seconds until the attack; the warning shows once fewer than 5 remain, which is 2 s after
    /// spawn.
    /// </summary>
    float TimerAttack = 7f;

    void Update()
    {
        if (!Death)
            transform.position = Vector2.Lerp(transform.position, newPos, Time.deltaTime * 15f);

        OnDeath();
        Attack();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Bullet")
        {
            GameObject Bullet_Impact = new GameObject();

            Bullet_Impact.AddComponent<SpriteRenderer>().sprite = impactSprite;
            Bullet_Impact.transform.position = collision.transform.position;
            // Parenting the impact sprite makes it move with the enemy as it retreats and be
            // destroyed along with it.
            Bullet_Impact.transform.SetParent(transform);
            Bullet_Impact.transform.localScale = new Vector2(0.4f, 0.4f);
            Bullet_Impact.GetComponent<SpriteRenderer>().sortingOrder = 2;

            Destroy(collision.gameObject);
            Death = true;
        }
    }

    void OnDeath()
    {
        if (!Death)
            return;

        if (TimerDeath > 0)
        {
            TimerDeath -= Time.deltaTime;
        }
        else
        {
            transform.position = Vector2.Lerp(transform.position, oldPos, Time.deltaTime * 5f);
            // This branch runs every frame after the pause, so the enemy keeps easing toward
            // oldPos until the scheduled destruction removes it.
            Destroy(gameObject, 0.25f);
        }
    }

    void Attack()
    {
        if (Death)
            return;

        if(TimerAttack > 0)
        {
            TimerAttack -= Time.deltaTime;

            if (TimerAttack < 5)
                WarningImage.SetActive(true);
        }
        else
        {
            // Checked before Death is set, so an attack due during pause fires on resume.
            if (GlobalData.OnPause)
                return;

            // Set before game over so the attack fires at most once.
            Death = true;

            FindObjectOfType<Player_Challenge_2>().GameOver();
        }
    }
}
