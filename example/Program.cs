// The example host: does Unity's part for the game. It registers the two scenes, keeps PlayerPrefs in
// prefs.txt in the folder it runs from, starts with "Main" and passes on commands read from standard input,
// one a line, running 60 frames a second of game time. Arguments are the icon URLs that MyADS shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register(args);
        Engine.PrefsFile = "prefs.txt";
        Engine.LoadScene("Main");
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>
    /// Splits the line on spaces and dispatches on the first word; a blank line gives no words, so
    /// FirstOrDefault is null and nothing happens. Too few words (IndexOutOfRangeException), a bad
    /// number (FormatException) or an unknown key or object (ArgumentException) print an error and
    /// the input loop goes on; other exceptions are not caught here.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null:
                    break;
                case "click":
                    Click(w[1]);
                    break;
                case "touch":
                    // A touch while the finger is already down reaches drag handlers instead of
                    // pointer-down ones, so "touch", "touch" again, then "release" makes a drag.
                    Engine.Press(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "release":
                    Engine.Lift();
                    break;
                case "key":
                    Engine.Key(Enum.Parse<KeyCode>(w[1], true));
                    break;
                case "wait":
                    // Frames run at 60 a second, rounded: "wait 0.5" runs 30 frames and "wait
                    // 0.01" rounds 0.6 up to 1.
                    Engine.Run(Number(w[1]));
                    break;
                case "contact":
                case "part":
                    // The flag makes "contact" send the Enter2D messages and "part" the Exit2D
                    // ones.
                    Engine.Contact(Named(w[1]), Named(w[2]), w[0] == "contact");
                    break;
                case "move":
                    Named(w[1]).transform.position = new Vector2(Number(w[2]), Number(w[3]));
                    break;
                case "show":
                    // With a name, prints that object's tree; without one, every active root.
                    foreach (GameObject g in w.Length > 1 ? new[] { Named(w[1]) } : Engine.Active().Where(g => g.transform.parent == null))
                        Show(g, "");
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Error: " + e.Message);
        }
    }

    // A hidden or locked button does nothing.
    static void Click(string name)
    {
        // Objects under a hidden parent are not in Active(), so their buttons count as not shown;
        // among several active objects with the name, the first one that has a Button is used.
        Button button = Engine.Active().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
            Console.WriteLine(name + " is not shown");
        else if (!button.interactable)
            Console.WriteLine(name + " is locked");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// Tries the name first, then the tag; both look only at active objects.
    /// </summary>
    static GameObject Named(string name) => GameObject.Find(name) ?? GameObject.FindWithTag(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show(GameObject g, string indent)
    {
        // Components without their own ToString give their name, which AddComponent leaves null,
        // so only components that describe their state are listed.
        string parts = string.Join(", ", g.GetComponents<Component>().Select(c => c.ToString()).Where(s => !string.IsNullOrEmpty(s)));
        Console.WriteLine($"{indent}{g.name} {(Vector2)g.transform.position} {parts}");
        for (int i = 0; i < g.transform.childCount; i++)
            if (g.transform.GetChild(i).gameObject.activeSelf)
                Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
