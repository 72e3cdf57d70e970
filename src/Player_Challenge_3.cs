/*
 * Positions the player from the shared joystick value and ends the round on contact with an enemy.
 * The target x is joystick x times 5. The target y is y*2.25-1.25, used only when it falls between
 * -2 and -0.1; otherwise the current height is kept. The z position follows joystick y times 10.
 */
using UnityEngine;

public class Player_Challenge_3 : MonoBehaviour
{
    public PlayerMoveJoystick joystick;

    Vector2 PlayerMovePos;

    bool Death;

    void Update()
    {
        MovePlayer();
    }

    void MovePlayer()
    {
        if (GlobalData.OnPause)
            return;

        if (Death)
            return;

        // Joystick y 0.2 gives -0.8, which is in range and becomes the target; y 0.6 gives 0.1,
        // which is out of range, so the height is kept.
        if (joystick.DirSpeedPlayerMove.y * 2.25f - 1.25f <= -0.1f && joystick.DirSpeedPlayerMove.y * 2.25f - 1.25f >= -2f)
            PlayerMovePos = new Vector2(joystick.DirSpeedPlayerMove.x * 5f, joystick.DirSpeedPlayerMove.y * 2.25f - 1.25f);
        else
            PlayerMovePos = new Vector2(joystick.DirSpeedPlayerMove.x * 5f, transform.position.y);

        transform.position = Vector2.Lerp(transform.position, PlayerMovePos, Time.deltaTime * 20f);

        transform.position = new Vector3(transform.position.x, transform.position.y, (joystick.DirSpeedPlayerMove.y * 10f));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            if (GlobalData.OnPause)
                return;

            // Death stops further movement, and contacts while paused are ignored.
            Death = true;
            GetComponent<Animator>().Play("PlayerDeath_Ch1");
            FindObjectOfType<GameManager>().GameOver();
        }
    }
}
