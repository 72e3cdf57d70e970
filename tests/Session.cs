using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and GlobalData are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's Main scene as a new install would: statics at their defaults, no saved prefs.
public abstract class Session
{
    protected readonly StringWriter output = new StringWriter();

    protected Session()
    {
        Forget();
        GameManager.Restart = GameManager.IsRespawn = false;
        MainManager.TheFirst = false;
        Engine.PrefsFile = Path.GetTempFileName();
        System.Console.SetOut(output);
        Start();
    }

    // What a restart of the app forgets: GlobalData back to its defaults.
    protected static void Forget()
    {
        GlobalData.OpenTypeGame = new[] { 1, 1, 1, 1, 1, 1 };
        GlobalData.StarsEndless = new int[6];
        GlobalData.NewLevel = false;
        GlobalData.Mode = "Challenge";
        GlobalData.Difficulty = "Easy";
        GlobalData.OnPause = true;
    }

    protected static void Start(params string[] icons)
    {
        Scenes.Register(icons);
        Engine.LoadScene("Main");
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Program.Do(line);
    }

    // Through the menu into a challenge, past its tutorial, in play.
    protected static void Play(int challenge) =>
        Do("click Play", "wait 0.5", "click Challenge" + challenge, "wait 0.5", "click CloseTutorial", "wait 5.3");

    protected static void PlayEndless(int challenge)
    {
        PlayerPrefs.SetInt("OpenTypeGame" + challenge, 2);
        Start();
        Do("click ChangeMode", "wait 0.5", "click Endless" + challenge, "wait 0.5", "click CloseTutorial", "wait 5.3");
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static bool Locked(string name) => !Find(name).GetComponent<Button>().interactable;
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static int Count(string name) => Engine.Active().Count(g => g.name == name);
}
