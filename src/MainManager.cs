/*
 * Runs the main menu: on load it reads saved progress, resets difficulty to Easy, opens either the
 * title screen or the selection panel of the current mode, and greys out challenge and endless
 * buttons whose progress is too low. Buttons route through string names to one coroutine that
 * fades the black panel, swaps panels or toggles the mode, or loads the Game scene once
 * GlobalData.StartChallenge is set. Difficulty arrows cycle GlobalData.Difficulty and refresh the
 * challenge buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;


public class MainManager : MonoBehaviour {
	public GameObject Main;
	public GameObject SelectChallenge;
	public GameObject SelectEndless;
	public GameObject[] AllChallengeObj;
	public GameObject[] AllEndnessObj;
	/// <summary>
	/// Static, so only the first menu load of a run shows the title screen; later returns go
	/// straight to the selection panel.
	/// </summary>
	public static bool TheFirst;
	public Animator blackPanel;

	public Image DifficlyImage;
	public Sprite[] DifficlySprite;
	public Text[] StarsTitle;

	public GameObject NewLevelPopap, ChallengePack;
    #region Start/Update
	void Awake() {
		// Loading comes before the two active managers below so the buttons reflect saved
		// progress.
		LoadData ();
		blackPanel.Play ("BlackPanelOpen");

		// Each menu entry starts at Easy, which also undoes any raise made during endless play.
		if (GlobalData.Difficulty != "Easy") {
			GlobalData.Difficulty = "Easy";
		}
		if (!TheFirst) {
			Main.SetActive (true);
			TheFirst = true;
		} else {
			Main.SetActive (false);
			if (GlobalData.Mode == "Challenge") {
				SelectChallenge.SetActive (true);
				SelectEndless.SetActive (false);
			} else {
				SelectChallenge.SetActive (false);
				SelectEndless.SetActive (true);
			}
		}
		ChallengeActiveManager ();
		EndnessActiveManager ();
	}
	void Start() {
		TitleManager ();
		NewLevelPanelManager ();
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.D)) {
			// Only the saved keys are cleared; the values already in GlobalData stay until the
			// next load.
			PlayerPrefs.DeleteAll ();
			Debug.Log ("Delete all data");
		}
	}
    #endregion

	#region NewLevelPanel
	void NewLevelPanelManager() {
		if (TheFirst) {
			if (GlobalData.NewLevel) {
				NewLevelPopap.SetActive (true);
				// The popup reveals the ChallengePack child at the index GameManager recorded on
				// the first win, and the flag is cleared so it shows once.
				ChallengePack.transform.GetChild (GlobalData.NewLevelOpened).gameObject.SetActive (true);
				GlobalData.NewLevel = false;
			}
		}
	}
	#endregion
 
    #region Button
    public void Button(string _name) {
		switch (_name) {
		case "Play":
			StartCoroutine (AllCorontine ("PlayButton"));
			break;
		case "ChangeMode":
			StartCoroutine (AllCorontine ("ChangeMode"));
			break;
		case "CloseNewLevelPopap":
			StartCoroutine (AllCorontine ("CloseNewLevelPopap"));
			break;
		}
	}
    #endregion

	#region Load/TitleInit
	void LoadData() {
		for (int _type = 0; _type < GlobalData.OpenTypeGame.Length; _type ++) {
			// Missing keys keep GlobalData's defaults, so a fresh install starts with every
			// challenge at 1 and no stars.
			if (PlayerPrefs.HasKey ("OpenTypeGame" + _type)) {
				GlobalData.OpenTypeGame [_type] = PlayerPrefs.GetInt ("OpenTypeGame" + _type);
			}
			if (PlayerPrefs.HasKey ("StarsEndless" + _type)) {
				GlobalData.StarsEndless [_type] = PlayerPrefs.GetInt ("StarsEndless" + _type);
			}
		}
	}

	void TitleManager() {
		for (int _type = 0; _type < GlobalData.StarsEndless.Length; _type ++) {
			// StarsTitle needs an entry for each of the StarsEndless slots.
			StarsTitle [_type].text = "Stars: " + GlobalData.StarsEndless [_type];
		}
	}
	#endregion

    public void LoadChallenge(int _typeGame) {
		switch (GlobalData.Mode) {
		case "Challenge":
			// Challenge mode starts only challenges with a nonzero count; endless mode starts any
			// index and relies on EndnessActiveManager having disabled locked buttons.
			if (GlobalData.OpenTypeGame [_typeGame] != 0) {
				GlobalData.StartChallenge = _typeGame;
				StartCoroutine (AllCorontine ("StartChallenge"));
			}
			break;
		case "Endness":
			GlobalData.StartChallenge = _typeGame;
			StartCoroutine (AllCorontine ("StartChallenge"));
			break;
		}
	}
	/// <summary>
	/// Right cycles Easy, Normal, Hard and back to Easy, and Left runs the other way; sprites 0, 1
	/// and 2 match those levels, and any other dir only refreshes the buttons.
	/// </summary>
	public void SelectDifficulty(string dir) {
		if (dir == "Left") {
			switch (GlobalData.Difficulty) {
			case "Easy":
				GlobalData.Difficulty = "Hard";
				DifficlyImage.sprite = DifficlySprite [2];
				break;
			case "Normal":
				GlobalData.Difficulty = "Easy";
				DifficlyImage.sprite = DifficlySprite [0];
				break;
			case "Hard":
				GlobalData.Difficulty = "Normal";
				DifficlyImage.sprite = DifficlySprite [1];
				break;
			}
		} else if (dir == "Right") {
			switch (GlobalData.Difficulty) {
			case "Easy":
				GlobalData.Difficulty = "Normal";
				DifficlyImage.sprite = DifficlySprite [1];
				break;
			case "Normal":
				GlobalData.Difficulty = "Hard";
				DifficlyImage.sprite = DifficlySprite [2];
				break;
			case "Hard":
				GlobalData.Difficulty = "Easy";
				DifficlyImage.sprite = DifficlySprite [0];
				break;
			}
		}
		ChallengeActiveManager ();
	}
	/// <summary>
	/// The count needed is 1 for Easy, 2 for Normal and 3 for Hard, and child 3 shows once the
	/// count exceeds it. Example: a count of 2 on Normal unlocks the button with child 3 hidden,
	/// while on Hard it stays locked.
	/// </summary>
	void ChallengeActiveManager() {
		for (int _challenge = 0; _challenge < AllChallengeObj.Length; _challenge ++) {
			switch (GlobalData.Difficulty) {
			case "Easy":
				//active | unactive
				if (GlobalData.OpenTypeGame [_challenge] >= 1) {
					SetActiveChallenges (AllChallengeObj[_challenge], true);
				} else {
					SetActiveChallenges (AllChallengeObj[_challenge], false);
				}
				//newlevel
				if (GlobalData.OpenTypeGame [_challenge] > 1) {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (true);
				} else {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (false);
				}
				break;
			case "Normal":
				if (GlobalData.OpenTypeGame [_challenge] >= 2) {
					SetActiveChallenges (AllChallengeObj[_challenge], true);
				} else {
					SetActiveChallenges (AllChallengeObj[_challenge], false);
				}
				if (GlobalData.OpenTypeGame [_challenge] > 2) {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (true);
				} else {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (false);
				}
				break;
			case "Hard":
				if (GlobalData.OpenTypeGame [_challenge] >= 3) {
					SetActiveChallenges (AllChallengeObj[_challenge], true);
				} else {
					SetActiveChallenges (AllChallengeObj[_challenge], false);
				}
				if (GlobalData.OpenTypeGame [_challenge] > 3) {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (true);
				} else {
					AllChallengeObj[_challenge].transform.GetChild (3).gameObject.SetActive (false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Locked buttons lose interaction, tint children 0 to 2 grey and show child 5; unlocking
	/// reverses all four, so each button needs at least six children.
	/// </summary>
	void SetActiveChallenges(GameObject challengeObj, bool active) {
		challengeObj.GetComponent<Button> ().interactable = active;

		if (active == false) {
			challengeObj.transform.GetChild (0).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (1).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (2).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (5).gameObject.SetActive (true);
		} else {
			challengeObj.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (1).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (2).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (5).gameObject.SetActive (false);
		}

	}
	/// <summary>
	/// Endless for a challenge opens once its count reaches 2, after one win; the endless index
	/// reads OpenTypeGame, so there can be at most six of these.
	/// </summary>
	void EndnessActiveManager() {
		for (int _challenge = 0; _challenge < AllEndnessObj.Length; _challenge ++) {
			if (GlobalData.OpenTypeGame [_challenge] >= 2) {
				SetActiveEndless (AllEndnessObj[_challenge], true);
			} else {
				SetActiveEndless (AllEndnessObj[_challenge], false);
			}
		}
	}
	/// <summary>
	/// Same as SetActiveChallenges, but it shows child 4 instead of child 5 when locked.
	/// </summary>
	void SetActiveEndless(GameObject challengeObj, bool active) {
		challengeObj.GetComponent<Button> ().interactable = active;

		if (active == false) {
			challengeObj.transform.GetChild (0).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (1).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (2).GetComponent<Image> ().color = Color.gray;
			challengeObj.transform.GetChild (4).gameObject.SetActive (true);
		} else {
			challengeObj.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (1).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (2).GetComponent<Image> ().color = Color.white;
			challengeObj.transform.GetChild (4).gameObject.SetActive (false);
		}
	}

	IEnumerator AllCorontine(string _type) {
		switch (_type) {
		case "PlayButton":
			blackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			Main.SetActive (false);
			SelectChallenge.SetActive (true);
			blackPanel.Play ("BlackPanelOpen");
			break;
		case "StartChallenge":
			blackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			SceneManager.LoadScene ("Game");
			break;
		case "ChangeMode":
			blackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			// Each panel flips its own active state, so the swap relies on exactly one of the two
			// being active; the mode string flips with it.
			SelectChallenge.SetActive (!SelectChallenge.activeInHierarchy);
			SelectEndless.SetActive (!SelectEndless.activeInHierarchy);
			if (GlobalData.Mode == "Challenge") {
				GlobalData.Mode = "Endness";
			} else {
				GlobalData.Mode = "Challenge";
			}
			blackPanel.Play ("BlackPanelOpen");
			break;
		case "CloseNewLevelPopap":
			NewLevelPopap.GetComponent<Animator> ().Play ("NewLevelPopapClose");
			yield return new WaitForSeconds (0.5f);
			NewLevelPopap.SetActive (false);
			break;
		}
	}
}
