/*
 * Spawns waves of EnemyTrigger enemies that slide in from the left to random, spaced-apart spots,
 * and starts a new wave once all of them are gone. Each Update drops destroyed entries and, when
 * the list is empty, resets the position record and the Generate flag. Unless paused, it then
 * creates Count enemies in a single frame. In "Endness" mode it also raises Count every 7 seconds,
 * four times in total, and keeps one star pickup present at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Challenge_2 : MonoBehaviour
{
    public GameObject EnemyObj;

    float PosX;
    float PosY;

    /// <summary>
    /// Target positions of the current wave, used to keep new targets apart; the list is cleared
    /// once the wave is gone.
    /// </summary>
    List<Vector2> OldPos = new List<Vector2>();
    List<GameObject> Enemes = new List<GameObject>();

    bool Generate = true;

    public GameObject Star;
    public int Count;

    GameObject SpawnStar;
    float SpawnStarTimer;

    int countEndless;
    float TimerEndless = 7f;

    void Update()
    {
        if(GlobalData.Mode == "Endness")
        {
            SpawnEndless();
            SpawnStars();
        }

        for (int z = 0; z < Enemes.Count; z++)
        {
            // Destroyed Unity objects compare equal to null, so this picks out enemies that were
            // already removed.
            if (Enemes[z] == null)
                Enemes.Remove(Enemes[z]);
        }

        if (Enemes.Count == 0)
        {
            OldPos.Clear();
            Generate = true;
        }

        if (GlobalData.OnPause)
            return;

        if(Generate)
        {
            // Generate is cleared after the last enemy; if Count is 0 the loop does not run and
            // Generate stays true.
            for (int x = 0; x < Count; x++)
            {
                GenerateEnemy();
                if (x == (Count - 1))
                    Generate = false;
            }
        }
    }

    void SpawnEndless()
    {
        if (GlobalData.OnPause)
            return;

        if (countEndless > 3)
            return;

        if(TimerEndless > 0)
        {
            TimerEndless -= Time.deltaTime;
        }
        else
        {
            countEndless++;
            Count++;

            TimerEndless = 7f;
        }
        
    }

    void SpawnStars()
    {
        if (GlobalData.OnPause)
            return;

        if (SpawnStar != null)
            return;

        if(SpawnStarTimer > 0)
        {
            SpawnStarTimer -= Time.deltaTime;
        }
        else
        {
            SpawnStar = Instantiate(Star, new Vector2(Random.Range(-2f, 2f), Random.Range(0f,2f)), Quaternion.identity);
                // The timer only counts down while no star exists, so a new star appears 1 s after
                // the previous one is gone.
                SpawnStarTimer = 1f;
        }
    }


    void GenerateEnemy()
    {
        PosX = Random.Range(-2.5f, 2.5f);
        PosY = Random.Range(-1.2f, 1.2f);

        for (int x = 0; x < OldPos.Count; x++)
        {
            float dist = Vector2.Distance(new Vector2(PosX, PosY), OldPos[x]);

            // Targets must be at least 0.95 units apart; a pick that is too close starts over with
            // fresh random coordinates.
            if (dist < (0.1f + 0.8f + 0.05f))
            {
                GenerateEnemy();
                return;
            }
        }

        OldPos.Add(new Vector2(PosX, PosY));
        GameObject Enemy = Instantiate(EnemyObj);
        Enemy.transform.SetParent(transform);
        // The enemy spawns at local x -7 at the target's height, so EnemyTrigger's Lerp carries it
        // straight right; oldPos is set to the same point for the retreat.
        Enemy.transform.localPosition = new Vector2(-7f, PosY);

        Enemy.GetComponent<EnemyTrigger>().oldPos = new Vector2(-7f, PosY);
        Enemy.GetComponent<EnemyTrigger>().newPos = new Vector2(PosX, PosY);

        Enemes.Add(Enemy);
        Enemy.name = "Enemy";
    }


}
