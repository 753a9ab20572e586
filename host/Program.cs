// The host: what Unity does around the scripts. It loads a scene, then reads one command a line
// from standard input until it ends (see Commands).
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PIGEON_PREFS") ?? "playerprefs.txt";
        Scenes.Register();
        string scene = args.Length > 0 ? args[0] : "menu";
        if (!Engine.Scenes.ContainsKey(scene))
        {
            Console.WriteLine("unknown scene: " + scene + " (menu, game, harvest)");
            return;
        }
        Engine.LoadScene(scene);
        Debug.Flush();
        Console.WriteLine("scene " + Engine.SceneName);
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line);
        // The end of the input quits the game, and Unity writes PlayerPrefs to disk on quit.
        PlayerPrefs.Save();
    }
}
