/*
 * Drives endless play for the cannon challenge: it keeps at most one star on the field and every
 * 14 seconds raises the difficulty one step up to Hard, switching the cannons to match.
 */
using UnityEngine;

public class Challenge_6_Manager : MonoBehaviour
{
	public GameObject[] Cannons;
	float TimerEndless = 14;
	public GameObject Star;
	private GameObject SpawnStar;
	float SpawnStarTimer = 1;

    
    void Start()
    {
		CannonsManager ();
	}
    
    void Update()
    {
		if (GlobalData.Mode == "Endness") {
			SpawnStars();
			SpawnEndless ();
		}
	}
	void SpawnStars() {
		if (GlobalData.OnPause) {
			return;
		}
		if (SpawnStar != null) {
			return;
		}
		// The countdown only runs while no star exists, so a new star appears one second after the
		// last one is gone.
		if (SpawnStarTimer > 0) {
			SpawnStarTimer -= Time.deltaTime;
		} else {
			SpawnStar = Instantiate (Star, new Vector2 (Random.Range (-2.0f, 2.0f), -1.33f), Quaternion.identity);
			SpawnStarTimer = 1;
		}
	}
	void SpawnEndless() {
		if (GlobalData.OnPause) {
			return;
		}
		// Hard is the last step, so the escalation timer stops there.
		if (GlobalData.Difficulty == "Hard") {
			return;
		}
		if (TimerEndless > 0) {
			TimerEndless -= Time.deltaTime;
		} else {
			switch (GlobalData.Difficulty) {
			case "Easy":
				GlobalData.Difficulty = "Normal";
				break;
			case "Normal":
				GlobalData.Difficulty = "Hard";
				break;
			}
			CannonsManager ();
			TimerEndless = 14f;
		}
	}
	/// <summary>
	/// Easy enables only the first cannon; Normal and Hard both enable all three, and any other
	/// value changes nothing.
	/// </summary>
	void CannonsManager() {
		switch (GlobalData.Difficulty) {
		case "Easy":
			Cannons [0].SetActive (true);
			Cannons [1].SetActive (false);
			Cannons [2].SetActive (false);
			break;
		case "Normal":
			Cannons [0].SetActive (true);
			Cannons [1].SetActive (true);
			Cannons [2].SetActive (true);
			break;
		case "Hard":
			Cannons [0].SetActive (true);
			Cannons [1].SetActive (true);
			Cannons [2].SetActive (true);
			break;
		}
	}
}
