/*
 * Static state shared by the menu and game scenes for the whole run.
 */
using UnityEngine;

public static class GlobalData {
	/// <summary>
	/// Win count per challenge; starting at 1 leaves all six open on Easy.
	/// </summary>
	public static int[] OpenTypeGame = new int[6] {1, 1, 1, 1, 1, 1};
	public static int NewLevelOpened;
	public static bool NewLevel;

	public static int[] OpenTypeGameEndness = new int[6] {0, 0, 0, 0, 0, 0};

	public static int StartChallenge = 2;
	public static string Mode = "Challenge"; //Endness, Challenge

	public static bool OnPause = true;

	public static string Difficulty = "Easy";

	public static int[] StarsEndless = new int[6] {0, 0, 0, 0, 0, 0};
}
