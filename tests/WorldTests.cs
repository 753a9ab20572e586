/*
 * Play tests for a pigeon game that drive the scene with Play.Run script steps (axis, frames,
 * touch, leave, click, key) and then assert on player stats, scene objects and button visibility.
 * Each test begins with Play.Game, and the later ones pass level or stat settings. BuildNest and
 * RaiseChicks chain the nest-and-brood sequence that the last three tests share. BuildNest must
 * come first, because RaiseChicks only loops while a chicks(Clone) object exists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Counts scene objects whose name matches exactly, so "Nest" does not match "Nest1(Clone)".
    /// </summary>
    static int Count(string name) { return Engine.SceneObjects.Count(g => g.name == name); }

    // Takes a branch and builds a nest on the first nest place, then stands by the chicks.
    static void BuildNest()
    {
        Play.Run("touch trforward branch(Clone)", "frames 1", "click GameManager takeBranch", "leave trforward branch(Clone)",
            "touch trforward nestPlace(Clone)", "frames 1");
        // Ten clicks match the sequence checked in NestIsBuiltStageByStageAndLaysEggs: one click
        // for Nest1, two for each of stages 2 to 5, and one final click, so 1 + 8 + 1 = 10.
        for (int i = 0; i < 10; i++) Play.Run("click GameManager buildNest");
        Play.Run("frames 2", "leave trforward nestPlace(Clone)", "touch trforward chicks(Clone)");
    }

    // Feeds the chicks a full poop every ten seconds until they hatch.
    static void RaiseChicks()
    {
        while (Play.Find("chicks(Clone)") != null) Play.Run("frames 500", "key P", "frames 1", "click GameManager Feed");
    }

    [Fact]
    public void PigeonWalksTurnsFliesAndLands()
    {
        Play.Game();
        Play.Run("axis Vertical 1", "frames 50", "axis Vertical 0", "axis Horizontal 1", "frames 10", "axis Horizontal 0");
        Transform player = Play.Find("Player").transform;
        // The third argument is the number of decimal places compared: z is 405 and yaw is 40
        // after the walking and turning frames.
        Assert.Equal(405, player.position.z, 3);
        Assert.Equal(40, player.eulerAngles.y, 3);
        Vector3 before = player.position;
        Play.Run("click GameManager Poop", "axis Vertical 1", "frames 50", "axis Vertical 0", "click GameManager ExitPoop");
        // With Poop active, 50 forward frames move the player only 0.75 units (2 decimals).
        Assert.Equal(0.75f, Vector3.Distance(before, player.position), 2);
        Play.Run("click GameManager Fly", "axis Vertical 1", "frames 50");
        Assert.True(player.position.y > 52);
        Assert.False(Play.Find("btnFly").activeSelf);
        Assert.True(Play.Find("btnTurbo").activeSelf);
        Assert.True(Play.Player.energyCurrent < 100);
        Play.Run("click GameManager PlayerTurbo", "frames 1");
        Assert.True(Play.Player.isTurbo);
        // Turbo is expected to leave runSpeed_multiplier at exactly 1.
        Assert.Equal(1, Play.Player.runSpeed_multiplier);
        Assert.True(Play.Find("Player").GetComponent<TrailRenderer>().enabled);
        // Energy is captured after turbo so that the landing check measures what grounding
        // restores.
        float tired = Play.Player.energyCurrent;
        Play.Run("axis Vertical 0", "click GameManager Ground", "frames 200");
        Assert.Equal(PlayerType.Ground, Play.Player.playerType);
        Assert.False(Play.Find("btnTurbo").activeSelf);
        // After 200 grounded frames, energy must have risen by more than 7 over the post-turbo
        // value.
        Assert.True(Play.Player.energyCurrent > tired + 7);
    }

    [Fact]
    public void WaterLiftsTheWalkingPigeonAndTheFlyButtonNeedsEnergy()
    {
        Play.Game();
        Play.Run("axis Horizontal 0.01");
        // The fly button's threshold lies between these values: it is hidden at 30 and shown at
        // 30.5.
        Play.Player.energyCurrent = 30;
        Play.Run("frames 1");
        Assert.False(Play.Find("btnFly").activeSelf);
        Play.Player.energyCurrent = 30.5f;
        Play.Run("frames 1");
        Assert.True(Play.Find("btnFly").activeSelf);
        Play.Run("touch trforward water", "frames 1");
        // Touching water switches the walker to Bird and clears isGround without any Fly click.
        Assert.Equal(PlayerType.Bird, Play.Player.playerType);
        Assert.False(Play.Player.isGround);
    }

    [Fact]
    public void EatingFillsTheStatsAndGoldPaysForIt()
    {
        Play.Game();
        Assert.False(Play.Find("bntGold").activeSelf);
        var pc = Play.Player;
        pc.foodCurrent = 50;
        // Run returns a log, so the eating sound can be checked in its text.
        string log = Play.Run("touch trforward food", "frames 1", "click GameManager PlayerFood", "frames 2");
        Assert.Contains("Sound: soundEat", log);
        Assert.Equal(52, pc.foodCurrent, 3);
        Assert.Equal(1, Play.Manager.playerInfo.xpCurrency);
        Assert.Null(Play.Find("food"));
        Assert.True(Play.Find("bntGold").activeSelf);
        Play.Run("click GameManager AddGold", "click GameManager AddGold");
        // The two AddGold clicks together raise xpCurrency from 1 to 51 and hide the gold button.
        Assert.Equal(51, Play.Manager.playerInfo.xpCurrency);
        Assert.False(Play.Find("bntGold").activeSelf);
        pc.healthCurrent = 50;
        Play.Run("touch trforward Nektar", "frames 1", "click GameManager PlayerFood", "frames 2", "click GameManager AddGold");
        // Nektar adds 15 to food (52 to 67) and 15 to health (50 to 65), and with AddGold raises
        // xpCurrency from 51 to 126.
        Assert.Equal(67, pc.foodCurrent, 3);
        Assert.Equal(65, pc.healthCurrent, 3);
        Assert.Equal(126, Play.Manager.playerInfo.xpCurrency);
    }

    [Fact]
    public void AttacksHurtAnimalsAndFoesAndHealRestores()
    {
        Play.Game();
        var pc = Play.Player;
        var dog = Play.Get<BotController>("Dog");
        Play.Run("touch trforward Dog", "frames 1", "click GameManager PlayerAttack");
        // A plain attack leaves the dog at 90 health and costs 5 energy (100 to 95).
        Assert.Equal(90, dog.healthCurrent);
        Assert.Equal(95, pc.energyCurrent);
        Play.Run("frames 41");
        // Energy is read after the 41-frame wait, because the swipe cost is measured from this
        // value: 45 energy, and the dog drops to 70.
        float energy = pc.energyCurrent;
        Play.Run("click GameManager SpellSwipe");
        Assert.Equal(70, dog.healthCurrent);
        Assert.Equal(energy - 45, pc.energyCurrent, 3);
        Play.Run("leave trforward Dog", "touch trforward Horse", "frames 41", "click GameManager SpellBeckAttack");
        Assert.Equal(10, Play.Get<allyScript>("Horse").healthCurrent);
        Assert.True(Play.Find("peria").activeSelf);
        pc.healthCurrent = 20;
        pc.energyCurrent = 100;
        Play.Run("click GameManager SpellHeal");
        // Heal takes health from 20 to 70 and energy from 100 to 20.
        Assert.Equal(70, pc.healthCurrent);
        Assert.Equal(20, pc.energyCurrent);
    }

    [Fact]
    public void NestIsBuiltStageByStageAndLaysEggs()
    {
        Play.Game("LevelCurrent 3");
        Play.Run("touch trforward branch(Clone)", "frames 1", "click GameManager takeBranch", "leave trforward branch(Clone)",
            "touch trforward nestPlace(Clone)", "frames 1");
        Assert.True(Play.Find("btnBuildNest").activeSelf);
        Play.Run("click GameManager buildNest");
        // The first click keeps the nest place and adds Nest1.
        Assert.Equal(1, Count("nestPlace(Clone)"));
        Assert.Equal(1, Count("Nest1(Clone)"));
        for (int stage = 2; stage <= 5; stage++)
        {
            Play.Run("click GameManager buildNest");
            Assert.Equal(1, Count("Nest" + stage + "(Clone)"));
            // For each stage, the first click swaps NestN in for Nest(N-1), and the second click
            // leaves NestN alone.
            Assert.Equal(0, Count("Nest" + (stage - 1) + "(Clone)"));
            Play.Run("click GameManager buildNest");
            Assert.Equal(1, Count("Nest" + stage + "(Clone)"));
        }
        Play.Run("click GameManager buildNest", "frames 2");
        // The finished nest is named plainly "Nest", and the chicks and the win screen appear with
        // it.
        Assert.Equal(1, Count("Nest"));
        Assert.Equal(1, Count("chicks(Clone)"));
        Assert.True(Play.Manager.isNest);
        Assert.True(Play.Find("screenWin").activeSelf);
    }

    [Fact]
    public void FedChicksHatchIntoThreeAllies()
    {
        Play.Game("LevelCurrent 4", "healthLvl 10");
        BuildNest();
        Play.Run("frames 1");
        Assert.True(Play.Find("chichFoodBar").activeSelf);
        RaiseChicks();
        // One brood hatches into three pigeon(Clone) allies, and two nest places remain in the
        // scene.
        Assert.Equal(3, Count("pigeon(Clone)"));
        Assert.Equal(3, Play.Manager.allyCounter);
        Assert.True(Play.Find("screenWin").activeSelf);
        Assert.False(Play.Find("chichFoodBar").activeSelf);
        Assert.Equal(2, Count("nestPlace(Clone)"));
    }

    [Fact]
    public void StarvingChicksDieAndFreeTheNestPlaces()
    {
        Play.Game("LevelCurrent 4", "healthLvl 10");
        BuildNest();
        // 25010 frames pass with no feeding at all, and the chicks are gone afterwards.
        Play.Run("frames 25010");
        Assert.Null(Play.Find("chicks(Clone)"));
        Assert.Equal(2, Count("nestPlace(Clone)"));
        Assert.False(Play.Manager.isOffsprings);
    }

    [Fact]
    public void TwoBroodsWinTheFiveAlliesLevel()
    {
        Play.Game("LevelCurrent 5", "healthLvl 10");
        BuildNest();
        RaiseChicks();
        BuildNest();
        RaiseChicks();
        // Two broods of three give allyCounter 6, which wins level 5.
        Assert.Equal(6, Play.Manager.allyCounter);
        Assert.True(Play.Find("screenWin").activeSelf);
    }
}
