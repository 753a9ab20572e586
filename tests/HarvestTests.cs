/*
 * Plays the harvest scene through the host's typed commands and checks its level rules: the
 * tutorial pause, the win when the field is cleared or the score is met, the losses to the other
 * car's route and to the clock, the scene buttons, and how the bot and player cars answer steering
 * and pedals. Each test begins with Play.Load on fresh saved data, and the pclevel pref passed
 * there picks the level under test.
 */
using UnityEngine;
using Xunit;

public class HarvestTests
{
    [Fact]
    public void LevelStartsPausedOnItsTutorialAndIsWonWhenNoCropIsLeft()
    {
        // The first frame lets start-up code fill the texts; the scene then stays at timeScale 0
        // until SetPause False is clicked.
        Play.Load("harvest");
        Play.Run("frames 1");
        Assert.Equal("LEVEL 1", Play.Text("Title"));
        Assert.Equal("Harvest the whole field.", Play.Text("Txt"));
        Assert.Equal("Score: 0", Play.Text("textScore"));
        Assert.Equal(0, Time.timeScale);
        // The win screen is still hidden 29 frames after unpausing and shows on the 30th, so the
        // split pins the exact frame the level is judged won.
        Play.Run("click Camera SetPause False", "frames 29");
        Assert.False(Play.Find("screenWin").activeSelf);
        Play.Run("frames 1");
        Assert.True(Play.Find("screenWin").activeSelf);
        // A win on level 1 shows the stars3 sprite and saves 3 under lvl1 and 1 under pelevel.
        Assert.Equal("stars3", Play.Get<UnityEngine.UI.Image>("stars").sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
        Assert.Equal(1, PlayerPrefs.GetInt("pelevel"));
    }

    [Fact]
    public void ScoreLevelIsWonOnTheScoreNeeded()
    {
        Play.Load("harvest", "pclevel 2");
        // The score text shows both the score and the 185 needed; 100 is not enough, even after 30
        // frames.
        Play.Run("frames 1", "click Camera SetPause False", "click Camera AddScore 100", "frames 30");
        Assert.Equal("Score: 100/185", Play.Text("textScore"));
        Assert.False(Play.Find("screenWin").activeSelf);
        // 85 more brings the score to exactly 185, which wins within 30 frames.
        Play.Run("click Camera AddScore 85", "frames 30");
        Assert.True(Play.Find("screenWin").activeSelf);
    }

    [Fact]
    public void LevelThreeIsLostWhenTheOtherCarEndsItsRoute()
    {
        Play.Load("harvest", "pclevel 3");
        Play.Run("frames 1", "click Camera SetPause False");
        // Touches car with each route point from gPoint2 to gPoint32 in turn, one frame apart.
        for (int i = 2; i <= 32; i++) Play.Run("touch car gPoint" + i, "frames 1");
        Assert.False(Play.Find("screenLose").activeSelf);
        // The lose screen comes only 30 frames after the last point, and it stops time.
        Play.Run("frames 30");
        Assert.True(Play.Find("screenLose").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelSixIsLostWhenTimeRunsOut()
    {
        Play.Load("harvest", "pclevel 6");
        // After 100 frames the clock text starts with Time: 237:.
        Play.Run("frames 1", "click Camera SetPause False", "frames 100");
        Assert.StartsWith("Time: 237:", Play.Text("textTime"));
        // Still no loss after 11,800 more frames; within the next 300 the lose screen shows.
        Play.Run("frames 11800");
        Assert.False(Play.Find("screenLose").activeSelf);
        Play.Run("frames 300");
        Assert.True(Play.Find("screenLose").activeSelf);
    }

    [Fact]
    public void MenuAndReloadButtonsLoadTheirScenes()
    {
        Play.Load("harvest");
        // ReloadLevel loads harvest again and sets timeScale back to 1, although the scene had
        // begun paused at 0.
        Play.Run("frames 1", "click Camera ReloadLevel");
        Assert.Equal("harvest", Engine.SceneName);
        Assert.Equal(1, Time.timeScale);
        // LoadLevelsMenu and LoadMenu both lead to the menu scene.
        Play.Run("click Camera LoadLevelsMenu");
        Assert.Equal("menu", Engine.SceneName);
        // Harvest is loaded again so that a Camera exists for the LoadMenu click.
        Play.Load("harvest");
        Play.Run("frames 1", "click Camera LoadMenu");
        Assert.Equal("menu", Engine.SceneName);
    }

    [Fact]
    public void BotCarSteersTowardItsPointAndMovesOnWhenPassed()
    {
        Play.Load("harvest");
        // One unpaused frame after the start, car1 is a bot and the game's player is the car named
        // car.
        Play.Run("frames 1", "click Camera SetPause False", "frames 1");
        var bot = Play.Get<CarController>("car1");
        Assert.Equal("car", Play.Get<gGame>("Camera").player.name);
        // The bot steers to a negative angle between -30 and -1 and drives its back wheels with
        // 17.5 motor torque.
        Assert.InRange(bot.WColForward[0].steerAngle, -30, -1);
        Assert.Equal(17.5f, bot.WColBack[0].motorTorque, 3);
        // Touching gPoint3 sets botPoint to 1 and then gPoint2 sets it to 2, each checked one
        // frame after its touch.
        Play.Run("touch car gPoint3", "frames 1");
        Assert.Equal(1, Play.Get<CarController>("car1").botPoint);
        Play.Run("touch car gPoint2", "frames 1");
        Assert.Equal(2, Play.Get<CarController>("car1").botPoint);
        // AddZerno on both cars must leave a single zerno(Clone) in the scene.
        Play.Run("click car1 AddZerno", "click car AddZerno");
        Assert.Single(Engine.SceneObjects, g => g.name == "zerno(Clone)");
    }

    [Fact]
    public void PlayersCarAnswersTheWheelAndThePedals()
    {
        Play.Load("harvest");
        var car = Play.Get<CarController>("car");
        // Vertical 1 gives motor torque 25 on the back wheels and Horizontal 0.5 gives a front
        // steer angle of 15.
        Play.Run("frames 1", "click Camera SetPause False", "axis Vertical 1", "axis Horizontal 0.5", "frames 2");
        Assert.Equal(25, car.WColBack[0].motorTorque);
        Assert.Equal(15, car.WColForward[0].steerAngle, 3);
        // The reversed axis flips the torque to -25.
        Play.Run("axis Vertical -1", "frames 2");
        Assert.Equal(-25, car.WColBack[0].motorTorque);
        // Jump sets the back-wheel brake torque to 50.
        Play.Run("axis Jump 1", "frames 2");
        Assert.Equal(50, car.WColBack[0].brakeTorque);
    }
}
