/*
 * Keeps at most one Star in endless mode, spawning it at a random x between -2 and 2 one unpaused
 * second after the previous star is gone.
 */
using UnityEngine;

public class Enemy_Challenge_5 : MonoBehaviour
{
	public GameObject Star;
	private GameObject SpawnStar;
	float SpawnStarTimer = 1;


	void Update()
    {
		if (GlobalData.Mode == "Endness") {
			SpawnStars();
		}
	}
   

	void SpawnStars() {
		if (GlobalData.OnPause) {
			return;
		}
		if (SpawnStar != null) {
			return;
		}
		if (SpawnStarTimer > 0) {
			SpawnStarTimer -= Time.deltaTime;
		} else {
			SpawnStar = Instantiate (Star, new Vector2 (Random.Range (-2.0f, 2.0f), -1.33f), Quaternion.identity);
			SpawnStarTimer = 1;
		}

	}
}
