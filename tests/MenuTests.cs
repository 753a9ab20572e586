using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensOnTheLevelListAndUnlocksTheOpenLevels()
    {
        Play.Load("menu", "lvls 1", "MaxOpenLevel 3");
        Play.Run("frames 1");
        Assert.True(Play.Find("lvls").activeSelf);
        Assert.False(Play.Find("modes").activeSelf);
        Assert.True(Play.Find("lock1").activeSelf);
        Assert.False(Play.Find("lock3").activeSelf);
        Assert.True(Play.Find("lock4").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lvls"));
    }

    [Fact]
    public void LoadLevelIsRefusedAboveTheOpenLevelsAndStartsAnOpenOne()
    {
        Play.Load("menu");
        Play.Run("frames 1", "click MenuManager LoadLevel 2");
        Assert.Equal("menu", Engine.SceneName);
        string log = Play.Run("click MenuManager LoadLevel 1");
        Assert.Contains("Level 1 loaded", log);
        Assert.Equal("game", Engine.SceneName);
        Assert.Equal(1, Play.Manager.playerInfo.LevelCurrent);
        Assert.Equal(0, PlayerPrefs.GetInt("GAMEMODE"));
        Assert.Equal("Poop five passers", Play.Text("TEXTMISS"));
    }

    [Fact]
    public void SurvivalStartsTheGameInModeOne()
    {
        Play.Load("menu");
        Play.Run("frames 1", "click MenuManager LoadSurvival");
        Assert.Equal("game", Engine.SceneName);
        Assert.Equal(1, Play.Manager.playerInfo.GameMode);
        Assert.Equal("Survive", Play.Text("TEXTMISS"));
        Assert.Contains("OpenURL: https://example.org", Play.Run("click GameManager OpenGameURL https://example.org"));
    }
}
