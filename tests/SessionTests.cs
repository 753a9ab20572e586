/*
 * Plays the game scene for the session rules: saved stats loaded at start, the tutorial grant,
 * level goals and the progress bar, pause and game states, winning, dying and respawning, menu and
 * level loads, upgrades and skills, side missions and restart. Most tests start from Play.Game,
 * past the tutorial and one frame in; PlayerPrefs assertions read what the game saved to the
 * test's temporary file, and Play.Reload loads the scene again on that saved data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void FirstRunShowsTheTutorialPausedAndLoadsSavedStats()
    {
        // With no tutor pref the tutorial object shows and the game waits in Pause at timeScale 0;
        // health is 100 plus 100 per healthLvl, so 2 gives 300, and XP 125 shows as a
        // quarter-filled bar.
        Play.Load("game", "LevelCurrent 2", "healthLvl 2", "xpCurrency 40", "XP 125");
        Play.Run("frames 1");
        Assert.True(Play.Find("totObj").activeSelf);
        Assert.Equal(GameManager.GameState.Pause, Play.Manager.gameState);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Poop on a dog", Play.Text("TEXTMISS"));
        Assert.Equal(300, Play.Player.healthMax);
        Assert.Equal(300, Play.Player.healthCurrent);
        Assert.Equal("40", Play.Text("CurrencyText"));
        Assert.Equal(0.25f, Play.Get<UnityEngine.UI.Image>("xpBar").fillAmount);
    }

    [Fact]
    public void SaveTutorGrantsTheMoneyOnce()
    {
        Play.Load("game");
        // The second SaveTutor adds nothing, so xpCurrency stays at 100000.
        Play.Run("frames 1", "click GameManager SaveTutor", "click GameManager SaveTutor");
        Assert.Equal(100000, Play.Manager.playerInfo.xpCurrency);
        Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
        // After a reload the tutorial stays hidden and the granted money is kept.
        Play.Reload("game");
        Assert.False(Play.Find("totObj").activeSelf);
        Assert.Equal(100000, Play.Manager.playerInfo.xpCurrency);
    }

    [Fact]
    public void LevelProgressBarFollowsTheLevelsCounter()
    {
        // Level 5 is won at 5 allies, so 2 allies give a bar of 2/5 = 0.4.
        Play.Game("LevelCurrent 5");
        Play.Manager.allyCounter = 2;
        Play.Run("frames 1");
        Assert.Equal(0.4f, Play.Get<UnityEngine.UI.Image>("innerProgress").fillAmount);
        Assert.True(Play.Find("misonProgress").activeSelf);
    }

    [Fact]
    public void StatesStopAndResumeTime()
    {
        Play.Game();
        // Pause stops time.
        Play.Run("click GameManager ChangeState Pause");
        Assert.Equal(0, Time.timeScale);
        // An unknown state name such as Nowhere leaves Pause and timeScale 0 in place; SetJoy
        // takes x,y, so JoyPos.y reads -1.
        Play.Run("click GameManager ChangeState Nowhere", "click GameManager IsPauseTrue", "click GameManager SetJoy 0.3,-1", "frames 1");
        Assert.Equal(GameManager.GameState.Pause, Play.Manager.gameState);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(-1, Play.Manager.JoyPos.y);
        // Going back to Play restores timeScale 1.
        Play.Run("click GameManager IsPauseFalse", "click GameManager ChangeState Play");
        Assert.Equal(1, Time.timeScale);
        // In play the Horizontal axis then sets JoyPos.x directly, to 0.5.
        Play.Run("axis Horizontal 0.5", "frames 1");
        Assert.Equal(0.5f, Play.Manager.JoyPos.x);
    }

    /// <summary>
    /// Each case names a level, the GameManager field holding its goal and the value that meets it.
    /// </summary>
    [Theory]
    [InlineData(1, "popcounter", 5)]
    [InlineData(2, "popcounter", -10)]
    [InlineData(3, "isNest", 1)]
    [InlineData(4, "isOffsprings", 1)]
    [InlineData(5, "allyCounter", 5)]
    public void EachLevelIsWonByItsGoal(int level, string field, int value)
    {
        // The field is found by name and set by reflection; for bool fields a value of 1 means
        // true.
        Play.Game("LevelCurrent " + level);
        var f = typeof(GameManager).GetField(field);
        f.SetValue(Play.Manager, f.FieldType == typeof(bool) ? (object)(value == 1) : value);
        // One frame later the level is won: Win state, time stopped, the win screen shown, and
        // both LevelCurrent and MaxOpenLevel saved as the next level, such as 3 after level 2.
        Play.Run("frames 1");
        Assert.Equal(GameManager.GameState.Win, Play.Manager.gameState);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("screenWin").activeSelf);
        Assert.Equal(level + 1, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(level + 1, PlayerPrefs.GetInt("MaxOpenLevel"));
    }

    [Fact]
    public void KeyFWinsAndSurvivalHasNoGoal()
    {
        // In survival (GAMEMODE 1), five pops, which win level 1, leave the game in Play.
        Play.Game("GAMEMODE 1");
        Play.Manager.popcounter = 5;
        Play.Run("frames 1");
        Assert.Equal(GameManager.GameState.Play, Play.Manager.gameState);
        // Key F wins even with no goal met.
        Play.Run("key F", "frames 1");
        Assert.True(Play.Find("screenWin").activeSelf);
    }

    [Fact]
    public void DeathLosesAndNewLifeRespawns()
    {
        // Health 0 loses on the next frame and prints an interstitial ad; with xpCurrency 7 saved,
        // scoresTotem reads 107.
        Play.Game("xpCurrency 7");
        Play.Player.healthCurrent = 0;
        string log = Play.Run("frames 1");
        Assert.Contains("Ad: an interstitial ad", log);
        Assert.True(Play.Find("screenLose").activeSelf);
        Assert.Equal(107, Play.Player.scoresTotem);
        // NewLife restores 100 health, hides the lose screen and returns to Play within 70 frames.
        Play.Run("click GameManager NewLife", "frames 70");
        Assert.Equal(100, Play.Player.healthCurrent);
        Assert.False(Play.Find("screenLose").activeSelf);
        Assert.Equal(GameManager.GameState.Play, Play.Manager.gameState);
    }

    [Fact]
    public void AfterAGameTheMenuAndTheNextLevelLoad()
    {
        Play.Game("LevelCurrent 2", "MaxOpenLevel 2");
        // Winning level 2 with key F and then LevelNext sets the current level to 3.
        Play.Run("key F", "frames 1", "click GameManager LevelNext");
        Assert.Equal(3, Play.Manager.playerInfo.LevelCurrent);
        // The win saved MaxOpenLevel 3, so the menu opened after it shows level 3 unlocked.
        Play.Run("click GameManager LoadMenu 1");
        Assert.Equal("menu", Engine.SceneName);
        Play.Run("frames 1");
        Assert.True(Play.Find("lvls").activeSelf);
        Assert.False(Play.Find("lock3").activeSelf);
    }

    [Fact]
    public void LoadMenuFromDeathErasesTheProgress()
    {
        Play.Game("LevelCurrent 4", "MaxOpenLevel 4");
        // LoadMenuFromDeath deletes the LevelCurrent key, and the menu locks level 2 again
        // although MaxOpenLevel had been 4.
        Play.Run("click GameManager LoadMenuFromDeath", "frames 1");
        Assert.Equal("menu", Engine.SceneName);
        Assert.False(PlayerPrefs.HasKey("LevelCurrent"));
        Assert.True(Play.Find("lock2").activeSelf);
    }

    [Fact]
    public void WinwinButtonClosesTheMenuAndWins()
    {
        Play.Game();
        // WINWIN plays soundWin, hides GameMenu and sets the Win state.
        string log = Play.Run("click GameManager WINWIN");
        Assert.Contains("Sound: soundWin", log);
        Assert.False(Play.Find("GameMenu").activeSelf);
        Assert.Equal(GameManager.GameState.Win, Play.Manager.gameState);
    }

    [Fact]
    public void UpgradesCostMoneyAndStopAtTen()
    {
        // The hp upgrade takes 250 of 300, leaving 50, and raises healthMax from 100 to 200; the
        // next hp price reads 400, and foodLvl 10 shows as bought.
        Play.Game("xpCurrency 300", "foodLvl 10");
        Play.Run("click GameManager UpgradeButton hp", "frames 1");
        Assert.Equal(50, Play.Manager.playerInfo.xpCurrency);
        Assert.Equal(200, Play.Player.healthMax);
        Assert.Equal(1, PlayerPrefs.GetInt("healthLvl"));
        Assert.Equal("400", Play.Text("healthCountText"));
        Assert.Equal("bought", Play.Text("foodCountText"));
        // With 50 left, neither ag nor fd buys anything, so money stays 50 and energyMax stays
        // 100.
        Play.Run("click GameManager UpgradeButton ag", "click GameManager UpgradeButton fd");
        Assert.Equal(50, Play.Manager.playerInfo.xpCurrency);
        Assert.Equal(100, Play.Player.energyMax);
    }

    // Fills the poop, aims and lands one poop on the building.
    static void LandPoop()
    {
        // Key P and a frame fill the poop, the first Poop aims, the second drops, and the hit on
        // building counts on the next frame.
        Play.Run("key P", "frames 1", "click GameManager Poop", "click GameManager Poop", "hit daPopo building", "frames 1");
    }

    [Fact]
    public void MissionXPRaisesThePlayerLevelThatSkillsNeed()
    {
        // At PLEVEL 4 the s1 skill cannot be bought, so btnHeal stays hidden.
        Play.Game("xpCurrency 20000", "PLEVEL 4", "XP 1200");
        Play.Run("click GameManager UpgradeButton s1");
        Assert.False(Play.Find("btnHeal").activeSelf);
        // Mission 1 is taken, and its reward misCount is read before poops are landed until the
        // mission ends.
        Play.Run("click GameManager GetMission 1 none", "frames 1");
        int reward = Play.Get<MissionManager>("GameManager").misCount;
        while (Play.Get<MissionManager>("GameManager").myMisId == 1) LandPoop();
        Play.Run("frames 1");
        // The reward lifts PLEVEL to 5 at a cost of 1250 XP, so with reward r the XP left is 1200
        // + r - 1250.
        Assert.Equal(5, Play.Manager.playerInfo.PLEVEL);
        Assert.Equal(1200 + reward - 1250, Play.Manager.playerInfo.XP);
        Assert.Equal("5", Play.Text("counterLEVEL"));
        // At level 5 both s1 and Horn are bought for 1000 together, leaving 19000 + r, and the
        // heal button shows with its price hidden.
        Play.Run("click GameManager UpgradeButton s1", "click GameManager UpgradeButton Horn");
        Assert.True(Play.Find("btnHeal").activeSelf);
        Assert.False(Play.Find("costHeal").activeSelf);
        Assert.Equal(19000 + reward, Play.Manager.playerInfo.xpCurrency);
        // The bought skill survives a reload.
        Play.Reload("game");
        Assert.True(Play.Find("btnHeal").activeSelf);
    }

    [Fact]
    public void SideMissionsSetTheirTargetAndClear()
    {
        Play.Game();
        // Mission 2 on dogs sets its texts from killMax: the goal text, a reward of 125 per dog
        // and progress 0/killMax.
        string log = Play.Run("click GameManager GetMission 2 dogs", "frames 1");
        Assert.Contains("Sound: soundMissionActive", log);
        var missions = Play.Get<MissionManager>("GameManager");
        Assert.Equal("Defent " + missions.killMax + " dogs", Play.Text("misText"));
        Assert.Equal((missions.killMax * 125).ToString(), Play.Text("misCountText"));
        Assert.Equal("0/" + missions.killMax, Play.Text("misProgress"));
        missions.killCurrent = 1;
        // Mission 0 clears the task and resets killCurrent to 0.
        Play.Run("click GameManager GetMission 0 none");
        Assert.Equal(0, missions.killCurrent);
    }

    [Fact]
    public void LandedPoopsAndDefeatsAdvanceTheSideMissions()
    {
        Play.Game();
        var missions = Play.Get<MissionManager>("GameManager");
        // A poop landed before the mission starts does not count, so progress begins at
        // 0/objectMax and no kill is carried over.
        Play.Get<BotController>("botHuman").healthCurrent = 0;
        LandPoop();
        Play.Run("click GameManager GetMission 1 none", "frames 1");
        Assert.Equal("0/" + missions.objectMax, Play.Text("misProgress"));
        Assert.Equal(0, missions.killCurrent);
        // Landing objectMax poops completes mission 1: each poop pays 100 and the task text
        // returns to No task.
        int target = missions.objectMax;
        for (int i = 1; i < target; i++) LandPoop();
        Assert.Equal((target - 1) + "/" + target, Play.Text("misProgress"));
        Play.Run("click GameManager Poop", "hit daPopo building", "frames 1");
        Assert.Equal(target * 100, Play.Manager.playerInfo.xpCurrency);
        Assert.Equal("No task", Play.Text("misText"));
        // The Dog, set to 10 health, is attacked twice 42 frames apart; with killMax 1 the mission
        // pays 125 and clears, otherwise one kill is counted.
        Play.Run("click GameManager GetMission 2 dogs", "touch trforward Dog", "frames 1");
        Play.Get<BotController>("Dog").healthCurrent = 10;
        int kills = missions.killMax, money = Play.Manager.playerInfo.xpCurrency;
        Play.Run("click GameManager PlayerAttack", "frames 42", "click GameManager PlayerAttack", "frames 1");
        Assert.Equal(kills == 1 ? 0 : 1, missions.killCurrent);
        Assert.Equal(kills == 1 ? money + 125 : money, Play.Manager.playerInfo.xpCurrency);
    }

    [Fact]
    public void FiveDogsServeTheBiggestDefeatMission()
    {
        Play.Game();
        var missions = Play.Get<MissionManager>("GameManager");
        // Mission 2 is drawn again until it asks for 5 dogs.
        do Play.Run("click GameManager GetMission 2 dogs"); while (missions.killMax < 5);
        // The host names the i-th Dog as Dog#i while each keeps the name Dog in the scene; each is
        // set to 10 health after 42 frames in the trigger, so one attack ends it.
        for (int i = 1; i <= 5; i++)
        {
            string dog = i == 1 ? "Dog" : "Dog#" + i;
            Play.Run("touch trforward " + dog, "frames 42");
            Engine.SceneObjects.Where(g => g.name == "Dog").ElementAt(i - 1).GetComponent<BotController>().healthCurrent = 10;
            Play.Run("click GameManager PlayerAttack", "frames 1", "leave trforward " + dog);
        }
        // Five kills end the mission, setting myMisId to 0 and paying 5 × 125 = 625.
        Play.Run("frames 1");
        Assert.Equal(0, missions.myMisId);
        Assert.Equal(625, Play.Manager.playerInfo.xpCurrency);
    }

    [Fact]
    public void BoughtAttackAndHornRaiseTheDamageNowAndAfterAReload()
    {
        // Horn and at together cost exactly 10250, leaving 0.
        Play.Game("xpCurrency 10250", "PLEVEL 26");
        Play.Run("click GameManager UpgradeButton Horn", "click GameManager UpgradeButton at");
        Assert.Equal(0, Play.Manager.playerInfo.xpCurrency);
        // One attack then takes the Dog from 100 to 78, 22 damage.
        Play.Run("frames 1", "touch trforward Dog", "frames 1", "click GameManager PlayerAttack");
        Assert.Equal(78, Play.Get<BotController>("Dog").healthCurrent);
        // After a reload dmg_multiplier is 2 and one attack still does 22 damage.
        Play.Reload("game");
        Play.Run("frames 1", "touch trforward Dog", "frames 1", "click GameManager PlayerAttack");
        Assert.Equal(2, Play.Player.dmg_multiplier);
        Assert.Equal(78, Play.Get<BotController>("Dog").healthCurrent);
    }

    [Fact]
    public void RestartReloadsTheSavedLevelWithTheProgress()
    {
        // Restart reloads level 2 with the money and healthLvl 1 kept, so healthMax is 200.
        Play.Game("LevelCurrent 2", "MaxOpenLevel 2", "xpCurrency 500", "healthLvl 1");
        Play.Run("click GameManager LevelRestart", "frames 1");
        Assert.Equal("Poop on a dog", Play.Text("TEXTMISS"));
        Assert.Equal(500, Play.Manager.playerInfo.xpCurrency);
        Assert.Equal(200, Play.Player.healthMax);
        // After a win, restart opens the saved level 3, whose goal is to build a nest, with
        // MaxOpenLevel 3.
        Play.Run("key F", "frames 1", "click GameManager LevelRestart", "frames 1");
        Assert.Equal("Build a nest", Play.Text("TEXTMISS"));
        Assert.Equal(3, PlayerPrefs.GetInt("MaxOpenLevel"));
    }
}
