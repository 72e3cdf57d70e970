/*
 * Aims and fires single bullets. While the button is held, the Aim object is shown and rotated
 * toward the pointer. On release, Fire builds a bullet at the aim's position with a trail and a
 * trigger collider tagged "Bullet", which EnemyTrigger reacts to. Each frame BulletManager moves
 * the latest bullet and schedules its removal, and nothing runs while the game is paused.
 */
using UnityEngine;

public class Player_Challenge_2 : MonoBehaviour
{
    public GameObject Aim;
    public Material trailMaterial;

    Vector2 DirAim;
    Camera cam;

    GameObject Bullet;
    Vector2 dirBullet;
    void Start()
    {
        cam = Camera.main;
    }

    void Update()
    {
        if (GlobalData.OnPause)
            return;

        AimManager(Input.GetMouseButton(0));
        Fire(Input.GetMouseButtonUp(0));
        BulletManager();
    }

    void AimManager(bool active)
    {
        Aim.SetActive(active);

        if (!active) return;

        Vector3 dir = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position;

        dir.Normalize();
        // Atan2 gives the pointer's angle in degrees; a pointer straight above the player gives
        // 90.
        float rot = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        Aim.transform.rotation = Quaternion.Euler(0, 0, rot);
    }

    void BulletManager()
    {
        if (Bullet != null)
        {
            Bullet.transform.Translate(dirBullet);
            Destroy(Bullet, 0.4f);
        }
    }

    void Fire(bool active)
    {
        if (!active)
            return;

        GameObject NewBullet = new GameObject();

        TrailRenderer trail = NewBullet.AddComponent<TrailRenderer>();

        NewBullet.transform.position = Aim.transform.position;

        trail.material = trailMaterial;
        trail.time = 0.1f;
        trail.startWidth = 0.1f;
        trail.endWidth = 0.1f;
        trail.sortingOrder = 5;

        CircleCollider2D col = NewBullet.AddComponent<CircleCollider2D>();
        col.isTrigger = true;
        col.radius = 0.1f;

        NewBullet.tag = "Bullet";

        // Only the latest bullet is tracked, so a new shot replaces the reference and the earlier
        // bullet stops being moved.
        Bullet = NewBullet;

        // The bullet travels along the Aim's negative local x axis, 0.25 units for each frame that
        // BulletManager moves it.
        dirBullet = -Aim.transform.right * 0.25f;

        GetComponent<Animator>().Play("PlayerFire");
    }

    /// <summary>
    /// EnemyTrigger calls this when its attack lands; unlike Player_Challenge_1, it does not set
    /// OnPause here.
    /// </summary>
    public void GameOver()
    {
        GetComponent<Animator>().Play("PlayerDeath_Ch1");
        FindObjectOfType<GameManager>().GameOver();
    }
}
