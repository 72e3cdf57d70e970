/*
 * Throws fruit sideways from one of two spawn points in a loop. Generate counts TimerSpawn down;
 * in its last second, if neither point's first child is active, ShowWarning picks a side and a
 * sprite and activates that side's child. When the timer runs out, Attack deactivates the child,
 * launches a fruit from the chosen side and resets the timer to 3 s; the F key also triggers
 * Attack. In "Endness" mode one star at a time is kept at floor height.
 */
using UnityEngine;

public class Enemy_Challenge_4 : MonoBehaviour
{
    public GameObject Fruit;
    public Transform[] SpawnPoint;
    public Sprite[] fruitSprite;

    public GameObject Star;
    GameObject SpawnStar;

    /// <summary>
    /// Chosen by ShowWarning and kept until Attack uses them; both are 0 before any warning.
    /// </summary>
    int rPos;
    int rSprite;

    bool _warningShow;
    /// <summary>
    /// The first throw comes after 1 s, and the warning shows at once because the timer already
    /// starts at 1.
    /// </summary>
    float TimerSpawn = 1f;
    float SpawnStarTimer = 1f;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
            Attack();

        Generate();
    }

    void Generate()
    {
        if(GlobalData.Mode == "Endness")
        {
            SpawnStars();
        }

        if (GlobalData.OnPause)
            return;

        if (TimerSpawn > 0)
        {
            TimerSpawn -= Time.deltaTime;

            if (TimerSpawn <= 1 && !SpawnPoint[0].GetChild(0).gameObject.activeInHierarchy && !SpawnPoint[1].GetChild(0).gameObject.activeInHierarchy)
                ShowWarning();
                
        }
        else
        {
            Attack();
        }
    }

    void SpawnStars()
    {
        if (GlobalData.OnPause)
            return;

        if (SpawnStar != null)
            return;

        if (SpawnStarTimer > 0)
        {
            SpawnStarTimer -= Time.deltaTime;
        }
        else
        {
            SpawnStar = Instantiate(Star, new Vector2(Random.Range(-2f, 2f), -0.81f), Quaternion.identity);
            SpawnStarTimer = 1f;
        }
    }

    void ShowWarning()
    {
        rPos = Random.Range(0, 2);
        rSprite = Random.Range(0, fruitSprite.Length);
        SpawnPoint[rPos].GetChild(0).gameObject.SetActive(true);
    }

    void Attack()
    {
        SpawnPoint[rPos].GetChild(0).gameObject.SetActive(false);

        GameObject newFruit = Instantiate(Fruit, SpawnPoint[rPos].position, Quaternion.identity);

        newFruit.GetComponent<SpriteRenderer>().sprite = fruitSprite[rSprite];

        switch(rPos)
        {
            case 0:
               // Side 0 pushes the fruit right with +200 and side 1 pushes it left.
               newFruit.GetComponent<Rigidbody2D>().AddForce(new Vector2(200, 0));
               break;
            case 1:
               newFruit.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, 0));
               break;
        }
        // Each fruit is removed 3 s after launch, whatever it hits.
        Destroy(newFruit, 3f);

        TimerSpawn = 3f;
    }
}
