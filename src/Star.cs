using UnityEngine;

/// <summary>
/// Endless-mode star of challenges 2 to 6, collected when the player or a bullet reaches it.
/// </summary>
public class Star : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" || collision.tag == "Bullet")
        {
            FindObjectOfType<GameManager>().Stars[GlobalData.StartChallenge]++;
            GameObject.Find("StarSound").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
