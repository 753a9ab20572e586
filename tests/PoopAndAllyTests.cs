/*
 * Plays the game scene to check poop aiming, hits that count toward level goals, and a beaten
 * horse that turns ally, follows the player and fights. Each test starts from Play.Game, past the
 * tutorial and one frame in.
 */
using UnityEngine;
using Xunit;

public class PoopAndAllyTests
{
    [Fact]
    public void FivePoopedPassersWinLevelOneAndASecondPoopOnOneDoesNotCount()
    {
        Play.Game("LevelCurrent 1", "poopLvl 1");
        var pc = Play.Player;
        // Key P and a frame fill the poop; the first Poop enters aim mode at timeScale 0.15, with
        // the poop camera in place of the main one and the aim shown.
        Play.Run("key P", "frames 1", "click GameManager Poop");
        Assert.Equal(0.15f, Time.timeScale, 3);
        Assert.True(pc.poopCamera.enabled);
        Assert.False(pc.mainCamera.enabled);
        Assert.True(Play.Find("aim").activeSelf);
        // The second Poop drops: daPopo becomes active and poopCurrent falls to 7.
        Play.Run("click GameManager Poop");
        Assert.True(pc.daPopo.activeSelf);
        Assert.Equal(7, pc.poopCurrent);
        // A hit on botHuman hides daPopo, puts a pigeonpoop clone under that bot and counts one.
        Play.Run("hit daPopo botHuman", "frames 1");
        Assert.False(pc.daPopo.activeSelf);
        Assert.NotNull(Play.Find("botHuman").transform.Find("pigeonpoop(Clone)"));
        Assert.Equal(1, Play.Manager.popcounter);
        // A second hit on the same bot leaves popcounter at 1; xpCurrency reads 200 by then.
        Play.Run("click GameManager Poop", "hit daPopo botHuman", "frames 1");
        Assert.Equal(1, Play.Manager.popcounter);
        Assert.Equal(200, Play.Manager.playerInfo.xpCurrency);
        // Each pass refills, aims and hits a different bot, botHuman#2 to botHuman#5, bringing the
        // count to 5, after which popItSelf has x scale 2.
        for (int i = 2; i <= 5; i++) Play.Run("key P", "frames 1", "click GameManager Poop", "hit daPopo botHuman#" + i, "frames 1");
        Assert.Equal(5, Play.Manager.popcounter);
        Assert.Equal(2, Play.Find("popItSelf").transform.localScale.x);
        // The win shows only on the frame after the fifth hit.
        Play.Run("frames 1");
        Assert.True(Play.Find("screenWin").activeSelf);
    }

    [Fact]
    public void PoopOnTheDogWinsLevelTwoAndExitPoopRestoresTheView()
    {
        Play.Game("LevelCurrent 2");
        // On level 2 a hit on Dog sets popcounter to -100.
        Play.Run("key P", "frames 1", "click GameManager Poop", "click GameManager Poop", "hit daPopo Dog", "frames 1");
        Assert.Equal(-100, Play.Manager.popcounter);
        // ExitPoop undoes what aiming set: timeScale back to 1, the main camera on, the poop
        // camera off and the aim hidden.
        Play.Run("click GameManager ExitPoop");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Player.mainCamera.enabled);
        Assert.False(Play.Player.poopCamera.enabled);
        Assert.False(Play.Find("aim").activeSelf);
        Play.Run("frames 1");
        Assert.True(Play.Find("screenWin").activeSelf);
    }

    [Fact]
    public void BeatenHorseTurnsAllyOrComesBackThenFollowsAndFights()
    {
        Play.Game();
        var horse = Play.Get<allyScript>("Horse");
        Vector3 home = horse.transform.position;
        bool cameBack = false;
        // The horse is brought into the player's trforward trigger and 41 frames pass before the
        // attacks.
        Play.Run("touch trforward Horse", "frames 41");
        while (!horse.isAlly)
        {
            // Each round clicks SpellBeckAttack twice and runs a frame; the loop ends when the
            // horse has turned ally.
            string log = Play.Run("click GameManager SpellBeckAttack", "click GameManager SpellBeckAttack", "frames 1");
            // A printed died means the horse was beaten down instead of turning ally.
            if (!log.Contains("died")) continue;
            // The horse is lifted 10 units; within 70 frames it must be back within 1 unit of home
            // with 30 health.
            horse.transform.position = home + Vector3.up * 10;
            Play.Run("frames 70");
            Assert.True(Vector3.Distance(home, horse.transform.position) < 1);
            Assert.Equal(30, horse.healthCurrent);
            cameBack = true;
        }
        // An ally is tagged ally and counted once, and has 10 health unless it came back at some
        // point.
        Assert.Equal("ally", horse.tag);
        Assert.Equal(1, Play.Manager.allyCounter);
        Assert.True(cameBack || horse.healthCurrent == 10);
        // The player moves forward for 300 frames; in the next 100 the horse must close the gap by
        // more than 2 units.
        Play.Run("leave trforward Horse", "axis Vertical 1", "frames 300", "axis Vertical 0");
        float far = Vector3.Distance(horse.transform.position, Play.Find("Player").transform.position);
        Play.Run("frames 100");
        Assert.True(Vector3.Distance(horse.transform.position, Play.Find("Player").transform.position) < far - 2);
        // Touching the horse to Dog and running 2000 frames must leave Dog below 100 health.
        Play.Run("touch Horse Dog", "frames 2000");
        Assert.True(Play.Get<BotController>("Dog").healthCurrent < 100);
    }
}
