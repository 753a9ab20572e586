/*
 * Plays the game scene to check the world scripts: hunger and its damage, crash and car damage,
 * the ground button, the bot spawn point and its cap, traffic on waypoints, the town fill and the
 * nest arrow, the day cycle and far-object switching, and the HUD helpers. AssertFaces is the
 * shared check that a transform looks at a point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldScriptTests
{
    static void AssertFaces(Transform t, Vector3 target)
    {
        // A dot product above 0.999 between forward and the unit direction means an angle under
        // about 2.6 degrees, since acos(0.999) ≈ 2.56°.
        Assert.True(Vector3.Dot(t.forward, (target - t.position).normalized) > 0.999f);
    }

    [Fact]
    public void HungerFallsEverySixSecondsAndStarvingHurts()
    {
        Play.Game();
        var pc = Play.Player;
        // Starting at 4, 310 frames bring food to 2 with health unharmed; by 610 frames food is 0
        // and starving has taken 1 health.
        pc.foodCurrent = 4;
        Play.Run("frames 310");
        Assert.Equal(2, pc.foodCurrent, 3);
        Assert.Equal(100, pc.healthCurrent);
        Play.Run("frames 300");
        Assert.Equal(0, pc.foodCurrent);
        Assert.Equal(99, pc.healthCurrent);
        // The same run leaves ADS_COunter.ptime at 220 and turns on the red fade and the stat
        // fade.
        Assert.Equal(220, Play.Get<ADS_COunter>("ADS_COunter").ptime);
        Assert.True(Play.Get<FadeRed>("FadeRed").on);
        Assert.True(Play.Get<fadeStats>("inFd").sas > 0);
    }

    [Fact]
    public void CrashingWhileFlyingFastAndCarsHurt()
    {
        Play.Game();
        var pc = Play.Player;
        // A bump on foot does no harm, and neither does a crash in flight with 30 energy; with 100
        // energy the crash takes 5.
        Play.Run("hit Player building", "frames 1");
        Assert.Equal(100, pc.healthCurrent);
        Play.Run("click GameManager Fly", "frames 1");
        pc.energyCurrent = 30;
        Play.Run("frames 1", "hit Player building", "frames 1");
        Assert.Equal(100, pc.healthCurrent);
        pc.energyCurrent = 100;
        Play.Run("frames 1", "hit Player building", "frames 1");
        Assert.Equal(95, pc.healthCurrent);
        // The car trigger then takes 50, from 95 to 45.
        Play.Run("touch Player carTrigger", "frames 1");
        Assert.Equal(45, pc.healthCurrent);
    }

    [Fact]
    public void GroundButtonShowsForBuildingsAheadOfAFlyingPigeon()
    {
        Play.Game();
        var button = Play.Find("btnGRND");
        // btnGRND shows right after Fly and hides after Ground.
        Play.Run("click GameManager Fly", "frames 1");
        Assert.True(button.activeSelf);
        Play.Run("click GameManager Ground", "frames 1");
        Assert.False(button.activeSelf);
        // After 50 frames of forward flight the button stays hidden until a building enters
        // trforward, which also sets inair to false.
        Play.Run("click GameManager Fly", "axis Vertical 1", "frames 50", "axis Vertical 0", "frames 1");
        Assert.False(button.activeSelf);
        Play.Run("touch trforward building", "frames 1");
        Assert.True(button.activeSelf);
        Assert.True(Play.Player.inair == false);
        // Leaving both trforward and the building's collider sets inair back to true.
        Play.Run("leave trforward building", "leave collider building", "frames 1");
        Assert.True(Play.Player.inair);
    }

    [Fact]
    public void SpawnPointMakesBotsOnlyInItsRing()
    {
        Play.Game();
        // After 500 frames the spawn point has children, each a clone of one of the three named
        // prefabs.
        Play.Run("frames 500");
        Transform spawn = Play.Find("BotSpawnPoint").transform;
        Assert.True(spawn.childCount > 0);
        Assert.All(spawn.Cast<Transform>(), t => Assert.Contains(t.name, new[] { "botMan(Clone)", "botHuman(Clone)", "vetki(Clone)" }));
        // Reloaded with the player on the spawn point itself, 500 frames spawn nothing.
        Play.Load("game", "tutor 1");
        Play.Find("Player").transform.position = Play.Find("BotSpawnPoint").transform.position;
        Play.Run("frames 500");
        Assert.Equal(0, Play.Find("BotSpawnPoint").transform.childCount);
    }

    [Fact]
    public void TrafficDrivesAroundTheWaypointsSlowsToBrakeAndTakesHits()
    {
        Play.Game();
        // The car drives at agent speed 8 toward its first waypoint.
        var car = Play.Get<Car>("Car");
        Play.Run("frames 100");
        Transform first = car.current_wp;
        Assert.Equal(8, car.agent.speed);
        // 400 frames later it heads for another waypoint and is within 40 units of it.
        Play.Run("frames 400");
        Assert.NotSame(first, car.current_wp);
        Assert.True(Vector3.Distance(car.transform.position, car.current_wp.position) < 40);
        // Inside a brake zone the speed drops to 4 within 11 frames.
        Play.Run("touch breakzone Car", "frames 11");
        Assert.True(car.inBrakeZone);
        Assert.Equal(4, car.agent.speed);
        // Leaving the zone restores speed 8, and a collider hit leaves the car's health at 97.
        Play.Run("leave breakzone Car", "touch Car collider", "frames 11");
        Assert.Equal(8, car.agent.speed);
        Assert.Equal(97, car.health);
    }

    [Fact]
    public void InitFillsTheTownAndTheArrowPointsAtTheNearestNestPlace()
    {
        // Setting up level 3 creates 3000 branch clones and two BuildingPlace objects, each at y
        // 53 or more under a parent tagged TR.
        Play.Game("LevelCurrent 3");
        Assert.Equal(3000, Engine.SceneObjects.Count(g => g.name == "branch(Clone)"));
        GameObject[] places = GameObject.FindGameObjectsWithTag("BuildingPlace");
        Assert.Equal(2, places.Length);
        Assert.All(places, p => Assert.True(p.transform.position.y >= 53 && p.transform.parent.CompareTag("TR")));
        // After a frame the arrow looks at the first place found.
        Play.Run("frames 1");
        Transform arrow = Play.Find("arrow").transform;
        AssertFaces(arrow, places[0].transform.position);
        // On level 1 the arrow is hidden.
        Play.Load("game", "tutor 1", "LevelCurrent 1");
        Play.Run("frames 1");
        Assert.False(Play.Find("arrow").activeSelf);
    }

    [Fact]
    public void LightFollowsTheDayCycleAndFarObjectsSwitchOff()
    {
        Play.Game();
        // After 5000 frames the skybox exposure is 0.6 + 0.4·cos(0.01t), so it ranges over 0.2 to
        // 1.0, and ambient intensity equals it; by then it is below 0.9.
        Play.Run("frames 5000");
        float t = Play.Get<DayAndNight>("DayAndNight").t;
        Assert.Equal(0.6f + Mathf.Cos(t * 0.01f) * 0.4f, RenderSettings.skybox.GetFloat("_Exposure"), 3);
        Assert.Equal(RenderSettings.skybox.GetFloat("_Exposure"), RenderSettings.ambientIntensity);
        Assert.True(RenderSettings.ambientIntensity < 0.9f);
        // At the start nearHouse is on and farHouse off.
        Assert.True(Play.Find("nearHouse").activeSelf);
        Assert.False(Play.Find("farHouse").activeSelf);
        // 400 frames of forward motion switch farHouse on.
        Play.Run("axis Vertical 1", "frames 400");
        Assert.True(Play.Find("farHouse").activeSelf);
        // The health bar looks at the camera.
        AssertFaces(Play.Find("healthBar").transform, Play.Find("Camera").transform.position);
        // Turning for 45 frames and then moving forward 400 more takes the player far enough that
        // farHouse switches off again.
        Play.Run("axis Vertical 0", "axis Horizontal 1", "frames 45", "axis Horizontal 0", "axis Vertical 1", "frames 400");
        Assert.False(Play.Find("farHouse").activeSelf);
    }

    [Fact]
    public void HudHelpersFollowWhatTheyShow()
    {
        Play.Game("xpCurrency 12");
        // With health 25, the Dog's bar shows as 0.25 filled (ind) and 0.75 empty (indb).
        var dog = Play.Get<BotController>("Dog");
        dog.healthCurrent = 25;
        // SetTimer 2 on cooldown makes btnSkill unusable; 110 frames later it is usable again.
        Play.Run("axis Horizontal 1", "frames 10", "axis Horizontal 0", "click cooldown SetTimer 2", "frames 1");
        Assert.Equal(0.25f, Play.Find("ind").transform.localScale.x, 3);
        Assert.Equal(0.75f, Play.Find("indb").transform.localScale.x, 3);
        Assert.False(Play.Get<Button>("btnSkill").interactable);
        Play.Run("frames 110");
        Assert.True(Play.Get<Button>("btnSkill").interactable);
        // moneyCopy mirrors xpCurrency 12, and survivalOnly is hidden outside mode 1.
        Assert.Equal("12", Play.Text("moneyCopy"));
        Assert.False(Play.Find("survivalOnly").activeSelf);
        // The marker keeps the player's x at height 79 and is turned 180 degrees.
        Transform player = Play.Find("Player").transform, marker = Play.Find("marker").transform;
        Assert.Equal(player.position.x, marker.position.x, 3);
        Assert.Equal(79, marker.position.y, 3);
        Assert.Equal(180, marker.eulerAngles.y, 3);
        // After the 10 frames of turning, mapArrow has a y angle of 220, and the name tag looks at
        // the camera.
        Assert.Equal(220, Play.Find("mapArrow").transform.eulerAngles.y, 3);
        AssertFaces(Play.Find("nameTag").transform, Play.Find("Camera").transform.position);
        // StartFade brings FadeRed's alpha to 0.4 in 10 frames, and the fade is off within 40
        // more.
        Play.Run("click FadeRed StartFade", "frames 10");
        Assert.Equal(0.4f, Play.Get<Image>("FadeRed").color.a, 3);
        Play.Run("frames 40");
        Assert.False(Play.Get<FadeRed>("FadeRed").on);
        // In GAMEMODE 1 survivalOnly shows.
        Play.Load("game", "tutor 1", "GAMEMODE 1");
        Play.Run("frames 1");
        Assert.True(Play.Find("survivalOnly").activeSelf);
    }

    [Fact]
    public void SpawnPointStopsAtItsMostBots()
    {
        Play.Game();
        // After 3000 frames the spawn point holds 7 bots.
        Play.Run("frames 3000");
        Assert.Equal(7, Play.Find("BotSpawnPoint").transform.childCount);
    }
}
