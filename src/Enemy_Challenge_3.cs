/*
 * Spawns groups of two or three enemies at one of two sets of spawn points, waiting 0.5 s after a
 * group is gone before spawning the next. Update prunes destroyed entries and stops while the game
 * is paused. In "Endness" mode it steps the global Difficulty up every 14 seconds until it reaches
 * Hard, and keeps one star pickup present. Init chooses the point set and the group size, parents
 * each enemy to its spawn point, and flips some sprites depending on their slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Challenge_3 : MonoBehaviour
{
    List<GameObject> Enemes = new List<GameObject>();

    public GameObject EnemyObj;
    public Transform[] pointsRespawn0;
    public Transform[] pointsRespawn1;

    public GameObject Star;
    GameObject SpawnStar;

    int StartPoint;
    /// <summary>
    /// The timer starts at 0, so the first group appears on the first unpaused frame; later groups
    /// wait 0.5 s.
    /// </summary>
    float timer;

    float TimerEndless = 14f;
    float SpawnStarTimer = 1f;

    void Update()
    {
        ClearList();

        if (GlobalData.OnPause)
            return;

        if (GlobalData.Mode == "Endness")
        {
            SpawnEndless();
            SpawnStars();
        }

        if (Enemes.Count == 0)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                Init();
                timer = 0.5f;
            }
        }
    }

    void SpawnEndless()
    {
        if (GlobalData.OnPause)
            return;

        // Once Difficulty is Hard the timer stops. GlobalData.Difficulty is shared with other
        // scripts; Enemy_Ch5, for example, reads it once in Start.
        if (GlobalData.Difficulty == "Hard")
            return;


        if (TimerEndless > 0)
        {
            TimerEndless -= Time.deltaTime;
        }
        else
        {
            if (GlobalData.Difficulty == "Easy")
                GlobalData.Difficulty = "Normal";
            else if (GlobalData.Difficulty == "Normal")
                GlobalData.Difficulty = "Hard";

            TimerEndless = 14f;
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
            // Integer Random.Range excludes its upper bound, so stars appear only at y -2 or -1.
            SpawnStar = Instantiate(Star, new Vector2(Random.Range(-2f, 2f), Random.Range(-2, 0)), Quaternion.identity);
            SpawnStarTimer = 1f;
        }
    }

    void ClearList()
    {
        for (int z = 0; z < Enemes.Count; z++)
        {
            if (Enemes[z] == null)
                Enemes.Remove(Enemes[z]);
        }
    }

    void Init()
    {
        // StartPoint is 0 or 1 and rnd is 2 or 3, because the upper bound is excluded; each point
        // array therefore needs at least three entries.
        StartPoint = Random.Range(0, 2);

        int rnd = Random.Range(2, 4);

        switch(StartPoint)
        {
            case 0:
                for (int x = 0; x < rnd; x++)
                {
                    GameObject Newenemy = Enemy();
                    Enemes.Add(Newenemy);
                    Newenemy.transform.position = pointsRespawn0[x].position;
                    // Parenting to the spawn point makes the enemy follow any movement of that
                    // point.
                    Newenemy.transform.SetParent(pointsRespawn0[x]);
                    // Set 0 flips only the second slot, while set 1 flips every slot except the
                    // second.
                    if(x == 1)
                        Newenemy.GetComponent<SpriteRenderer>().flipX = true;
                }
                break;

            case 1:
                for (int x = 0; x < rnd; x++)
                {
                    GameObject Newenemy = Enemy();
                    Enemes.Add(Newenemy);
                    Newenemy.transform.position = pointsRespawn1[x].position;
                    Newenemy.transform.SetParent(pointsRespawn1[x]);
                    if (x != 1)
                        Newenemy.GetComponent<SpriteRenderer>().flipX = true;
                }
                break;
        }
    }

    GameObject Enemy()
    {
        GameObject Newenemy = Instantiate(EnemyObj);
        Newenemy.name = "Enemy";

        return Newenemy;
    }
}
