/*
 * Drives the menu scene: which panel and level locks show for the saved progress, which LoadLevel
 * calls are refused, what starting a level or survival records, and that the console host saves
 * progress when its run ends.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensOnTheLevelListAndUnlocksTheOpenLevels()
    {
        // The lvls pref of 1 opens the level list instead of the modes panel, and it is then saved
        // back as 0.
        Play.Load("menu", "lvls 1", "MaxOpenLevel 3");
        Play.Run("frames 1");
        Assert.True(Play.Find("lvls").activeSelf);
        Assert.False(Play.Find("modes").activeSelf);
        // With MaxOpenLevel 3 the lock over level 3 hides while lock1 and lock4 show.
        Assert.True(Play.Find("lock1").activeSelf);
        Assert.False(Play.Find("lock3").activeSelf);
        Assert.True(Play.Find("lock4").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lvls"));
    }

    [Fact]
    public void LoadLevelIsRefusedAboveTheOpenLevelsAndStartsAnOpenOne()
    {
        Play.Load("menu");
        // With no saved progress, LoadLevel 2 leaves the menu scene loaded.
        Play.Run("frames 1", "click MenuManager LoadLevel 2");
        Assert.Equal("menu", Engine.SceneName);
        // The returned text is all the host printed during the click, which here includes Level 1
        // loaded.
        string log = Play.Run("click MenuManager LoadLevel 1");
        Assert.Contains("Level 1 loaded", log);
        Assert.Equal("game", Engine.SceneName);
        // Starting level 1 records it as the current level in GAMEMODE 0 and shows that level's
        // goal text.
        Assert.Equal(1, Play.Manager.playerInfo.LevelCurrent);
        Assert.Equal(0, PlayerPrefs.GetInt("GAMEMODE"));
        Assert.Equal("Poop five passers", Play.Text("TEXTMISS"));
    }

    [Fact]
    public void SurvivalStartsTheGameInModeOne()
    {
        Play.Load("menu");
        // Survival loads the same game scene in mode 1, which shows Survive as its goal.
        Play.Run("frames 1", "click MenuManager LoadSurvival");
        Assert.Equal("game", Engine.SceneName);
        Assert.Equal(1, Play.Manager.playerInfo.GameMode);
        Assert.Equal("Survive", Play.Text("TEXTMISS"));
        // In this host OpenGameURL only prints the address.
        Assert.Contains("OpenURL: https://example.org", Play.Run("click GameManager OpenGameURL https://example.org"));
    }

    [Fact]
    public void QuittingTheHostSavesTheProgress()
    {
        // Load writes the saved progress, and FilePath then names that temporary file for the run
        // of Program.Main.
        Play.Load("menu", "tutor 1", "money 100", "LevelCurrent 2", "MaxOpenLevel 2");
        string file = PlayerPrefs.FilePath;
        // The host run under test is pointed at the same prefs file through PIGEON_PREFS.
        Environment.SetEnvironmentVariable("PIGEON_PREFS", file);
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        // The typed input wins the level with key F, and the host returns when the input ends.
        Console.SetIn(new StringReader("frames 1\nkey F\nframes 1\n"));
        Console.SetOut(new StringWriter());
        Program.Main(new[] { "game" });
        // The console streams are restored before asserting, so later tests print to the real
        // console again.
        Console.SetIn(input);
        Console.SetOut(output);
        PlayerPrefs.FilePath = file;
        // FilePath is set back to the temporary file so the read sees what the run saved: 3, one
        // above the saved MaxOpenLevel 2.
        Assert.Equal(3, PlayerPrefs.GetInt("MaxOpenLevel"));
    }
}
