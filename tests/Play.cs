using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the host as a user would: a scene, then typed commands.
static class Play
{
    // Loads a scene on fresh saved data, given as "key value" pairs of ints.
    public static void Load(string scene, params string[] prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, Array.ConvertAll(prefs, p => p.Replace(' ', '\t').Insert(p.IndexOf(' ') + 1, "i\t")));
        PlayerPrefs.FilePath = file;
        Reload(scene);
    }

    // Loads a scene on what the last one saved, as a new run of the game does.
    public static void Reload(string scene)
    {
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Time.timeScale = 1;
        foreach (string axis in new[] { "Horizontal", "Vertical", "Jump" }) CrossPlatformInputManager.SetAxis(axis, 0);
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    // Runs host commands and returns what they printed.
    public static string Run(params string[] commands)
    {
        TextWriter before = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string c in commands) Commands.Run(c);
        }
        finally
        {
            Console.SetOut(before);
        }
        return output.ToString();
    }

    public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
    public static GameObject Find(string name)
    {
        foreach (GameObject g in Engine.SceneObjects) if (g.name == name) return g;
        return null;
    }
    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    public static GameManager Manager { get { return Get<GameManager>("GameManager"); } }
    public static PlayerController Player { get { return Get<PlayerController>("GameManager"); } }

    // A game past the tutorial and its grant, in play.
    public static void Game(params string[] prefs)
    {
        var all = new System.Collections.Generic.List<string> { "tutor 1", "money 100" };
        all.AddRange(prefs);
        Load("game", all.ToArray());
        Run("frames 1");
    }
}
