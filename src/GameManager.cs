/*
 * Runs one round in the Game scene: it shows the selected challenge with its background and enemy
 * logo, and it drives the intro, pause, game-over, win and scene-change sequences through one
 * coroutine keyed by strings. In challenge mode it counts down a timer whose expiry counts as a
 * win. Static flags carry state across reloads of this scene, GlobalData carries it to and from
 * the menu, and progress goes to PlayerPrefs on every win and game over.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	public Image Bg;
	public Image EnemyLogo;
	public Sprite[] BgSprite;
	public Sprite[] EnemySprite;
	public Sprite SpriteTimerMode;
	public GameObject[] Games;
	public GameObject VsWindow, Tutorial;
	public Animator BlackPanel;
	public GameObject ReadyWindow, GameOverWindow, WinGameWindow, PauseWindow; 
	public Text TimerTitle, StarsTitle;
	public Animator Cam;

    #region Status
    //menu
	public static bool Restart = false;

	//respawn
	public static bool IsRespawn;
	/// <summary>
	/// Static so the remaining seconds survive the scene reload a respawn triggers; TimerManager
	/// reads them once and clears IsRespawn.
	/// </summary>
	public static int RespawnSecond;

	//stars
	public int[] Stars = new int[6];

	//Timer
    int SecondTimer;
    /// <summary>
    /// Counts 60 down to 0 at 60 per second, so each pass takes one second off SecondTimer.
    /// </summary>
    float MlSecondTimer;
    #endregion

	[Header("Audio")]
	public AudioSource HitSound;

	[Header("Button")]
	public GameObject PauseButton;

	[Header("Video")]
	public GameObject VideoButton;

	[Header("Record")]
	public GameObject RecordPanel;

	#region Start/Update
    /// <summary>
    /// On a restart the short Ready sequence unpauses play; on a fresh entry the tutorial is shown,
    /// and closing it runs the longer intro that unpauses.
    /// </summary>
    void Start() {
		if (Restart) {
			StartCoroutine (AllCorontine ("RetryStart"));
		}
		TimerManager ();		
		InitGame ();
		VideoButtonManager ();
	}
	void Update() {
		TimerBeggin ();
		StarsManager ();
		RecordManager ();

		PauseButton.SetActive (!GlobalData.OnPause);
	}
     
	
	void InitGame() {
		BlackPanel.Play("BlackPanelOpen");

		EnemyLogo.sprite = EnemySprite [GlobalData.StartChallenge];

		if (!Restart) {
			Tutorial.SetActive(true);
		}

		InitBackground ();

		for (int i = 0; i < Games.Length; i ++) {
			Games [i].SetActive (i == GlobalData.StartChallenge);
		}
	}
	void InitBackground() {
		// Challenges 0 and 2 share the first background; any other index keeps the sprite set in
		// the scene.
		switch (GlobalData.StartChallenge) {
		case 0:
			Bg.sprite = BgSprite [0];
			break;
		case 1:
			Bg.sprite = BgSprite [1];
			break;
		case 2:
			Bg.sprite = BgSprite [0];
			break;
		}
	}
	void VideoButtonManager() {
		VideoButton.SetActive (GlobalData.Mode == "Challenge");
	}
	void RecordManager() {
		if (GlobalData.Mode == "Challenge") {
			if (RecordPanel.activeInHierarchy) {
				RecordPanel.SetActive (false);
			}
		} else {
			if (!RecordPanel.activeInHierarchy) {
				RecordPanel.SetActive (true);
			}
			RecordPanel.transform.GetChild(0).GetComponent<Text> ().text = GlobalData.StarsEndless [GlobalData.StartChallenge].ToString();
		}
	}
	#endregion
 
    #region Button
	public void Button(string name) {
		switch (name) {
		case "CloseTutorial":
			StartCoroutine (AllCorontine ("CloseTutorial"));
			break;
		case "Restart":
			StartCoroutine (AllCorontine ("Restart"));
			break;
		case "Home":
			StartCoroutine (AllCorontine ("Home"));
			break;
		case "Complite":
			StartCoroutine (AllCorontine ("Complite"));
			break;
		case "Respawn":
			StartCoroutine (AllCorontine ("Respawn"));
			break;
		case "OpenPause":
			GlobalData.OnPause = true;
			PauseWindow.SetActive (true);
			break;
		case "ClosePause":
			StartCoroutine (AllCorontine ("ClosePause"));
			break;
		}
	}
    #endregion

	#region Timer/Respawn
	void TimerManager() {
		if (GlobalData.Mode == "Challenge") {
			if (IsRespawn) {
				SecondTimer = RespawnSecond;
				IsRespawn = false;
			} else {
				switch (GlobalData.Difficulty) {
				case "Easy":
					SecondTimer = 10;
					break;
				case "Normal":
					SecondTimer = 20;
					break;
				case "Hard":
					SecondTimer = 25;
					break;
				}
			}
		}
	}
	void RespawnManager() {
		RespawnSecond = SecondTimer;
		IsRespawn = true;
	}

	void TimerBeggin () {
		if (GlobalData.Mode == "Endness") {
			TimerTitle.transform.parent.gameObject.SetActive (false);
			StarsTitle.transform.parent.gameObject.SetActive (true);
			StarsTitle.text = Stars [GlobalData.StartChallenge].ToString ();
			return;
		}

		TimerTitle.transform.parent.gameObject.SetActive (true);
		StarsTitle.transform.parent.gameObject.SetActive (false);

		TimerTitle.text = SecondTimer + ":" + MlSecondTimer.ToString ("00");
		if (GlobalData.OnPause) {
			return;
		}

		// Example on Easy: the first unpaused frame turns 10 with zero ticks into 9 with 60;
		// roughly ten seconds later the count passes 0 to -1, and the next frame takes the win
		// branch.
		if (SecondTimer >= 0) {
			if (MlSecondTimer > 0) {
				MlSecondTimer -= Time.deltaTime * 60;
			} else {
				SecondTimer -= 1;
				MlSecondTimer = 60;
			}
		} else {
			// A value of 1 means this challenge had never been won, so the menu is told to show
			// the new-level popup for it; each win then adds one to the count the menu uses to
			// unlock difficulties.
			if (GlobalData.OpenTypeGame [GlobalData.StartChallenge] == 1 && GlobalData.Mode == "Challenge") {
				GlobalData.NewLevelOpened = GlobalData.StartChallenge;
				GlobalData.NewLevel = true;
			}
			GlobalData.OpenTypeGame [GlobalData.StartChallenge] ++;
			Cam.Play ("CameraShake");
			// Setting the pause here makes the early return above stop the countdown, so the win
			// runs once.
			GlobalData.OnPause = true;
			SecondTimer = 0;
			MlSecondTimer = 0;
			WinGameWindow.SetActive (true);
			SaveData ();
		}
	}

	/// <summary>
	/// Raises each stored best to this round's stars when they are higher; Stars needs at least as
	/// many entries as StarsEndless.
	/// </summary>
	void StarsManager() {		
		for (int _type = 0; _type < GlobalData.StarsEndless.Length; _type ++) {
			if (Stars [_type] > GlobalData.StarsEndless [_type]) {
				GlobalData.StarsEndless [_type] = Stars [_type];
			}
		}
	}
	/// <summary>
	/// Each key is the array name plus the index, the same keys MainManager.LoadData reads back.
	/// </summary>
	void SaveData() {
		for (int _type = 0; _type < GlobalData.OpenTypeGame.Length; _type ++) {
			PlayerPrefs.SetInt ("OpenTypeGame" + _type, GlobalData.OpenTypeGame [_type]);
			PlayerPrefs.SetInt ("StarsEndless" + _type, GlobalData.StarsEndless [_type]);
		}
	}
	#endregion

	public void GameOver() {
		HitSound.Play ();
		StartCoroutine (AllCorontine ("GameOver"));
		FindObjectOfType<Admob_Runner> ().ShowInterstitial ();
	}

	/// <summary>
	/// Scene changes first play the black panel closing and wait 0.4 seconds so the fade covers the
	/// load.
	/// </summary>
	IEnumerator AllCorontine(string _type) {
		switch (_type) {
		case "Restart":
			BlackPanel.Play ("BlackPanelClose");
			Restart = true;
			yield return new WaitForSeconds (0.4f);
			SceneManager.LoadScene ("Game");
			break;
		case "Home":
			BlackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			SceneManager.LoadScene ("Main");
			break;
		case "Complite":
			BlackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			SceneManager.LoadScene ("Main");
			break;
		// Closing the tutorial takes 0.4 + 2.8 + 2 = 5.2 seconds of panels before play is
		// unpaused.
		case "CloseTutorial":
			BlackPanel.Play ("BlackPanelClose");
			yield return new WaitForSeconds (0.4f);
			Tutorial.SetActive (false);
			VsWindow.SetActive (true);
			BlackPanel.Play ("BlackPanelOpen");
			yield return new WaitForSeconds (2.8f);
			VsWindow.SetActive (false);
			ReadyWindow.SetActive (true);
			yield return new WaitForSeconds (2f);
			ReadyWindow.SetActive (false);
			GlobalData.OnPause = false;
			break;
		case "RetryStart":
			ReadyWindow.SetActive (true);
			yield return new WaitForSeconds (2f);
			ReadyWindow.SetActive (false);
			GlobalData.OnPause = false;
			Restart = false;
			break;
		// Restart skips the tutorial after the reload, and RespawnManager keeps the remaining
		// seconds so the timer resumes instead of starting over.
		case "Respawn":
			BlackPanel.Play ("BlackPanelClose");
			Restart = true;
			RespawnManager ();
			yield return new WaitForSeconds (0.4f);
			SceneManager.LoadScene ("Game");
			break;
		case "GameOver":
			GlobalData.OnPause = true;
			SaveData ();
			Cam.Play ("CameraShake");
			yield return new WaitForSeconds (1f);
			GameOverWindow.SetActive (true);
			break;
		case "ClosePause":
			PauseWindow.GetComponent<Animator> ().Play ("PauseClose");
			yield return new WaitForSeconds (1f);
			GlobalData.OnPause = false;
			PauseWindow.SetActive (false);
			break;
		}
	}
}
