// The scenes, built in code: the objects that the scripts find by name or tag or hold in fields,
// with blank placeholders for the art and plain values for the inspector numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.LoadScene while it is loading, so Awake and OnEnable reach the
/// built behaviours only after the whole scene exists and every field set here is in place.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Gives one object per UI name within a scene, so fields of different scripts that share a
    /// name get the same object. Each builder clears it, because a scene load destroys the previous
    /// objects.
    /// </summary>
    static readonly Dictionary<string, GameObject> ui = new Dictionary<string, GameObject>();

    // UI pieces that start hidden; the scripts show them.
    static readonly string[] Hidden = { "textLoading", "screenPause", "screenWin", "screenLose", "TextTowerAttack",
        "misonProgress", "btnFeed", "chichFoodBar", "aim", "btnClsePoop", "btnHeal", "btnSwipe", "btnSearch",
        "textDeath", "TurboBottom", "btnDown", "rewardText", "popItSelf", "textTime", "bntGold" };

    public static void Register()
    {
        Engine.Scenes["game"] = Game;
        Engine.Scenes["menu"] = Menu;
        Engine.Scenes["harvest"] = Harvest;
        // The order fixes the indexes for Application.LoadLevel(int): 0 is game, 1 is menu, 2 is
        // harvest.
        Engine.BuildList = new[] { "game", "menu", "harvest" };
    }

    static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3? position = null)
    {
        var go = new GameObject(name);
        // The parent is set before the position, and position sets the world position, so a child
        // given a position lands there in world space whatever its parent's place.
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        if (position.HasValue) go.transform.position = position.Value;
        return go;
    }

    /// <summary>
    /// The object is built like any other, then taken out of the scene, so it never gets Awake or
    /// Update; only its instantiated copies do.
    /// </summary>
    static GameObject Prefab(string name, string tag = null) { return Engine.MakePrefab(Obj(name, null, tag)); }

    static GameObject Ui(string name, bool text = false)
    {
        // A second request for the same name returns the first object unchanged, so the first call
        // decides between Text and Image.
        if (ui.TryGetValue(name, out GameObject go)) return go;
        go = ui[name] = Obj(name);
        if (text) go.AddComponent<Text>();
        else go.AddComponent<Image>();
        // Only objects made through Ui are hidden by the Hidden list.
        if (Hidden.Contains(name)) go.SetActive(false);
        return go;
    }

    // Each empty field that holds a plain UI piece gets an object named after the field.
    static void FillUi(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Skips the field named nest, any field already holding a live object, and any field
            // that is not a GameObject, Text, Image or Button. Arrays are never filled here, which
            // is why the builders fill array fields by hand.
            if (f.Name == "nest" || (f.GetValue(c) as UnityEngine.Object) || !(t == typeof(GameObject) || t == typeof(Text) || t == typeof(Image) || t == typeof(Button)))
                continue;
            // Gets a Text when the field is a Text, or when its name starts with "text" in any
            // case, so a GameObject field named like textLoading carries a Text. Every other field
            // gets an Image, and a Button field gets a Button as well.
            GameObject go = Ui(f.Name, t == typeof(Text) || f.Name.StartsWith("text", StringComparison.OrdinalIgnoreCase));
            if (t == typeof(Button) && go.GetComponent<Button>() == null) go.AddComponent<Button>();
            f.SetValue(c, t == typeof(GameObject) ? go : t == typeof(Text) ? go.GetComponent<Text>() : t == typeof(Image) ? go.GetComponent<Image>() : (object)go.GetComponent<Button>());
        }
    }

    static void Menu()
    {
        ui.Clear();
        var menu = Obj("MenuManager").AddComponent<MenuManager>();
        // lock1 to lock10 fill the ten-element locked array by hand, since FillUi does not fill
        // arrays.
        menu.locked = Enumerable.Range(1, 10).Select(i => Ui("lock" + i)).ToArray();
        FillUi(menu);
    }

    static void Harvest()
    {
        ui.Clear();
        // The MainCamera tag lets Camera.main find this camera.
        GameObject camera = Obj("Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        var game = camera.AddComponent<gGame>();
        // Six tutorial strings, one for each of the six level prefabs made below.
        game.tutStr = new[] { "Harvest the whole field.", "Gather 185 grain.", "Gather 200 grain before the other harvester ends its route.",
            "Harvest the whole field.", "Gather 125 grain.", "Gather 250 grain in 240 seconds." };
        game.stars = Enumerable.Range(0, 4).Select(i => new Sprite { name = "stars" + i }).ToArray();
        // The prefabs are named level1 to level6.
        game.level = Enumerable.Range(1, 6).Select(i => Prefab("level" + i)).ToArray();
        // The player's car stands at z = -10 and the other car 5 units to its right. Car marks
        // only the one named car1 as a bot.
        game.player = Car("car", "Player", new Vector3(0, 0, -10)).gameObject;
        FillUi(game);
        // Has to follow FillUi, which is what creates screenTut and screenWin; before it these
        // fields are empty.
        foreach (string t in new[] { "Title", "TitleSh", "Txt", "TxtSh" }) Obj(t, game.screenTut.transform).AddComponent<Text>();
        Obj("stars", game.screenWin.transform).AddComponent<Image>();
        Car("car1", "Untagged", new Vector3(5, 0, -10)).botPoint = 1;
        // p1 to p32 stand 40 units apart along z, and each gPoint sits halfway before its p: for i
        // = 1, p1 is at z = 40 and gPoint1 at z = 20 with id 1.
        for (int i = 1; i <= 32; i++)
        {
            Obj("p" + i, null, null, new Vector3(0, 0, 40 * i));
            Obj("gPoint" + i, null, null, new Vector3(0, 0, 40 * i - 20)).AddComponent<gPoint>().id = i;
        }
    }

    /// <summary>
    /// Shared by the player, stPos, trJump and the offsets of the cameras and world objects, so
    /// moving it moves the whole layout together.
    /// </summary>
    static readonly Vector3 StartPosition = new Vector3(300, 49, 400);

    static void Game()
    {
        ui.Clear();
        GameObject manager = Obj("GameManager");
        // All five managers live on one object, so GetComponent from any of them finds the others.
        var gm = manager.AddComponent<GameManager>();
        var pc = manager.AddComponent<PlayerController>();
        var upgrades = manager.AddComponent<UpgradeManager>();
        var missions = manager.AddComponent<MissionManager>();
        manager.AddComponent<IfYouBuyItIGiveYouMoney>();

        // The player and what hangs on it.
        GameObject player = Obj("Player", null, "Player", StartPosition);
        player.AddComponent<Rigidbody>();
        player.AddComponent<TrailRenderer>().enabled = false;
        player.AddComponent<DamageCol>();
        var ray = player.AddComponent<RayCastPlace>();
        Transform bone = Obj("PigeonVer1.1", player.transform).transform;
        bone.gameObject.AddComponent<Animation>();
        // Builds a chain of children named by the segments of PlayerController.beak after the
        // first, each under the previous one, starting below PigeonVer1.1.
        foreach (string part in PlayerController.beak.Split('/').Skip(1)) bone = Obj(part, bone).transform;
        // Tagged with the literal string "null", not left untagged.
        GameObject front = Obj("trforward", player.transform, "null");
        front.transform.localPosition = new Vector3(0, 0, 0.5f);
        front.AddComponent<BoxCollider>();
        pc.PTC = front.AddComponent<PlayerTriggerCollider>();
        var fly = front.AddComponent<FlyTrigger>();
        Obj("collider", player.transform, "null").AddComponent<airChecker>();
        Obj("marker", player.transform, null, StartPosition + new Vector3(0, 30, 0)).AddComponent<iAmYourMarck>();
        GameObject popo = Obj("daPopo", player.transform);
        popo.AddComponent<Rigidbody>();
        var crush = popo.AddComponent<daPopoCrush>();
        crush.shit = Prefab("pigeonpoop");
        // Hidden only after its components are attached.
        popo.SetActive(false);

        // GameManager.PL and PlayerController.player are the same object.
        gm.PL = pc.player = player;
        pc.daPopo = popo;
        pc.trForward = front.transform;
        pc.trCenter = player.transform;
        pc.stPos = Obj("stPos", null, null, StartPosition).transform;
        // trJump is one unit above the start position.
        pc.trJump = Obj("trJump", null, null, StartPosition + Vector3.up).transform;
        pc.runSpeed = 2;
        pc.speedFocus = 1;
        pc.turnSpeed = 2;
        pc.attackSpeed = 5;
        pc.timeTurboMax = 3;
        pc.stayAnims = new[] { "Idle" };
        pc.playerType = PlayerType.Ground;

        // Cameras that ride with the pigeon, screens and the named objects that the scripts find.
        GameObject camera = Obj("Camera", player.transform, "MainCamera", StartPosition + new Vector3(0, 3, -6));
        pc.mainCamera = camera.AddComponent<Camera>();
        pc.poopCamera = Obj("PoopCamera", player.transform, null, StartPosition + new Vector3(0, 10, 0)).AddComponent<Camera>();
        // Disabled, so Camera.main, which takes only enabled cameras tagged MainCamera, keeps
        // returning the main camera.
        pc.poopCamera.enabled = false;
        Fade(Ui("FadeRed"));
        pc.FadeDeath = Ui("FadeDeath");
        // FadeRed and FadeDeath both get a FadeRed component with the same intensity and speed.
        Fade(pc.FadeDeath);
        pc.inHp = Ui("inHp").AddComponent<fadeStats>();
        pc.ibEn = Ui("ibEn").AddComponent<fadeStats>();
        pc.inFd = Ui("inFd").AddComponent<fadeStats>();
        pc.inWt = Ui("inWt").AddComponent<fadeStats>();
        // Set before FillUi, so FillUi leaves it alone; the name is in Hidden, so the bar starts
        // hidden.
        pc.chichFoodBar = Ui("chichFoodBar");
        Obj("BarIndicator", pc.chichFoodBar.transform).AddComponent<Image>();
        Ui("GameMenu");
        foreach (string sound in new[] { "soundMissionActive", "soundPunch", "soundPlayerAttack", "soundEat", "soundLvl", "soundWin", "soundRespawn" })
            Obj(sound).AddComponent<AudioSource>();
        gm.gb = Obj("GBNHZshow").AddComponent<GBNHZshow>();
        Obj("ADS_COunter").AddComponent<ADS_COunter>();
        Obj("LANRIDORFlurry").AddComponent<LANRIDORFlurry>();
        // Filled by hand because FillUi skips arrays; all three carry Text.
        upgrades.SkillsCostTexts = new[] { Ui("costHeal", true), Ui("costSwipe", true), Ui("costSearch", true) };
        // Runs before FillUi, so UI objects that World takes by name from the cache, such as
        // btnSkill, are reused when a field of the same name is filled.
        World(pc, gm);
        // crush is included so that daPopoCrush's UI fields get filled too.
        foreach (Component c in new Component[] { gm, pc, upgrades, missions, crush }) FillUi(c);
        // Must come after FillUi, which is the only step that sets pc.btnGRND; the three scripts
        // then share one button.
        ray.btnGrnd = fly.btnGRND = pc.btnGRND;
    }

    // The town: prefabs, trees, passers, animals, food, traffic and the world and HUD helpers.
    static void World(PlayerController pc, GameManager gm)
    {
        GameObject nestPlace = Prefab("nestPlace", "BuildingPlace");
        nestPlace.AddComponent<BoxCollider>();
        Obj("Cube", nestPlace.transform).AddComponent<ParticleSystem>();
        GameObject chicks = Prefab("chicks", "chicks");
        chicks.AddComponent<BoxCollider>();
        var brood = chicks.AddComponent<ChicksController>();
        brood.adult = Animal(Prefab("pigeon"));
        brood.nestPlace = nestPlace;
        // Six nest prefabs whose counts are 2 × (i - 1), that is 0, 2, 4, 6, 8 and 10, all
        // pointing at the same chicks prefab.
        GameObject[] nests = Enumerable.Range(1, 6).Select(i =>
        {
            GameObject nest = Prefab("Nest" + i);
            nest.AddComponent<BoxCollider>();
            var count = nest.AddComponent<counter>();
            count.count = 2 * (i - 1);
            count.eggs = chicks;
            return nest;
        }).ToArray();
        pc.nest1 = nests[0]; pc.nest2 = nests[1]; pc.nest3 = nests[2]; pc.nest4 = nests[3]; pc.nest5 = nests[4]; pc.nest6 = nests[5];
        GameObject branch = Prefab("branch", "buildmat");
        branch.AddComponent<BoxCollider>();
        foreach (string name in new[] { "botMan", "botHuman" })
        {
            GameObject bot = Prefab(name, "Animal");
            bot.AddComponent<BoxCollider>();
            bot.AddComponent<BotController>();
            // Added under the Bots/ path so that code loading Resources by that path gets these
            // prefabs.
            Resources.Add("Bots/" + name, bot);
        }
        GameObject vetki = Prefab("vetki", "buildmat");
        vetki.AddComponent<BoxCollider>();
        Resources.Add("Bots/vetki", vetki);

        var init = Obj("Init").AddComponent<Init>();
        init.prefs = new[] { Prefab("town") };
        init.branches = branch;
        init.nestPlace = nestPlace;
        Obj("tree", null, "TR", StartPosition + new Vector3(10, 0, 10));
        Obj("tree", null, "TR", StartPosition + new Vector3(-10, 0, 20));
        GameObject spawn = Obj("BotSpawnPoint", null, null, StartPosition + new Vector3(100, 0, 0));
        spawn.AddComponent<MeshRenderer>();
        spawn.AddComponent<MeshFilter>();
        spawn.AddComponent<BotSpawnPoint>();
        // Five humans 2 units apart, at x offsets -4, -2, 0, 2 and 4 from the start and 6 ahead.
        for (int i = 0; i < 5; i++) Bot("botHuman", StartPosition + new Vector3(-4 + 2 * i, 0, 6));
        // Five aggressive dogs at x offset 6 and z offsets 6, 10, 14, 18 and 22, each with its own
        // health bar linked back to it.
        BotController[] dogs = Enumerable.Range(0, 5).Select(i => Bot("Dog", StartPosition + new Vector3(6, 0, 6 + 4 * i))).ToArray();
        foreach (BotController dog in dogs)
        {
            dog.agressive = true;
            var bar = Obj("healthBar", dog.transform).AddComponent<HealthIndicator>();
            bar.botc = dog;
            bar.ind = Obj("ind", bar.transform).transform;
            bar.indb = Obj("indb", bar.transform).transform;
        }
        GameObject horse = Animal(Obj("Horse", null, "foe", StartPosition + new Vector3(-6, 0, 6)));
        horse.AddComponent<Rigidbody>();
        Obj("food", null, "food", StartPosition + new Vector3(2, 0, 2)).AddComponent<BoxCollider>();
        Obj("Nektar", null, "Nektar", StartPosition + new Vector3(-2, 0, 2)).AddComponent<BoxCollider>();
        Obj("water", null, "water", StartPosition + new Vector3(0, 0, -30)).AddComponent<BoxCollider>();
        GameObject building = Obj("building", null, "CanDamage", StartPosition + new Vector3(0, 0, 1.5f));
        building.AddComponent<BoxCollider>();
        // Layer 12 and the CanDamage tag mark it as something the player can damage, 1.5 units
        // ahead of the start.
        building.layer = 12;
        Obj("arrow", pc.player.transform).AddComponent<looker>().player = pc.player;
        Obj("DayAndNight").AddComponent<DayAndNight>();
        RenderSettings.skybox = new Material();
        var lod = pc.mainCamera.gameObject.AddComponent<Optimizer>();
        lod.on = true;
        // The squared distance 10000 is a distance of 100 units: nearHouse, 50 units from the
        // start, is within it, and farHouse, 130 units away, is beyond it.
        lod.sqrDist = 100 * 100;
        lod.steps = 2;
        lod.gtag = "lod";
        Obj("nearHouse", null, "lod", StartPosition + new Vector3(50, 0, 0));
        Obj("farHouse", null, "lod", StartPosition + new Vector3(0, 0, 130));

        // i % 3 == 0 is true for 0 and 3, so the four waypoints sit at offsets (60, 60), (100,
        // 60), (100, 100) and (60, 100), the corners of a square.
        var ring = Enumerable.Range(0, 4).Select(i => Obj("WP", null, "WP", StartPosition + new Vector3(i % 3 == 0 ? 60 : 100, 0, i < 2 ? 60 : 100)).AddComponent<WP>()).ToArray();
        // Each waypoint points to the next, and the last wraps to the first, so the route is a
        // closed loop.
        for (int i = 0; i < ring.Length; i++) ring[i].next_wps = new List<Transform> { ring[(i + 1) % ring.Length].transform };
        // The car starts at the first waypoint, and the breakzone sits on the second.
        GameObject car = Obj("Car", null, "car", ring[0].transform.position);
        car.AddComponent<BoxCollider>();
        car.AddComponent<NavMeshAgent>();
        car.AddComponent<Car>().health = 100;
        Obj("carTrigger", car.transform, "Auto").AddComponent<BoxCollider>();
        Obj("breakzone", null, null, ring[1].transform.position).AddComponent<breakzone>();

        GameObject skill = Ui("btnSkill");
        skill.AddComponent<Button>();
        var cd = Obj("cooldown", skill.transform);
        cd.AddComponent<Image>();
        // The cooldown child of the skill button holds the energy value, 20.
        cd.AddComponent<btnCd>().energy = 20;
        Ui("moneyCopy", true).AddComponent<imurroryou>().gm = gm;
        Obj("survivalOnly").AddComponent<iDontNeed>().gm = gm;
        Obj("nameTag", dogs[0].transform).AddComponent<lookatCam>();
        Obj("mapArrow").AddComponent<Map_ArrowRotator>();
    }

    /// <summary>
    /// Scene bots are tagged Animal and get a BoxCollider, like the bot prefabs.
    /// </summary>
    static BotController Bot(string name, Vector3 position)
    {
        GameObject bot = Obj(name, null, "Animal", position);
        bot.AddComponent<BoxCollider>();
        return bot.AddComponent<BotController>();
    }

    static GameObject Animal(GameObject go)
    {
        go.AddComponent<BoxCollider>();
        var ally = go.AddComponent<allyScript>();
        ally.anim = go.AddComponent<Animation>();
        ally.mat = go.AddComponent<SkinnedMeshRenderer>();
        ally.horseTexture = new[] { new Texture { name = "skin" } };
        ally.stayAnims = new[] { "Idle" };
        // peria is created as a child and hidden.
        ally.peria = Obj("peria", go.transform);
        ally.peria.SetActive(false);
        ally.turnSpeed = 30;
        ally.damage = 10;
        return go;
    }

    static void Fade(GameObject go)
    {
        var fade = go.AddComponent<FadeRed>();
        fade.intensity = 0.6f;
        fade.speed = 1;
    }

    static CarController Car(string name, string tag, Vector3 position)
    {
        GameObject car = Obj(name, null, tag, position);
        car.AddComponent<Rigidbody>();
        var c = car.AddComponent<CarController>();
        // Only an object named car1 is a bot, whatever tag it has.
        c.isBot = name == "car1";
        c.velSpeed = 10;
        c.COM = Obj("COM", car.transform).transform;
        c.ff = Obj("ff", car.transform);
        c.zerno = Prefab("zerno");
        c.zernoPoint = Obj("zernoPoint", car.transform, null, position + new Vector3(0, 1, -2)).transform;
        // Wheels sit at local (±1, 0, ±1), with FL and BL at x = 1. The out transforms go into
        // wheelsF and wheelsB in the same order as their colliders.
        c.WColForward = new[] { Wheel(car, "FL", 1, 1, out Transform fl), Wheel(car, "FR", -1, 1, out Transform fr) };
        c.WColBack = new[] { Wheel(car, "BL", 1, -1, out Transform bl), Wheel(car, "BR", -1, -1, out Transform br) };
        c.wheelsF = new[] { fl, fr };
        c.wheelsB = new[] { bl, br };
        return c;
    }

    static WheelCollider Wheel(GameObject car, string name, float x, float z, out Transform wheel)
    {
        wheel = Obj("wheel" + name, car.transform).transform;
        wheel.localPosition = new Vector3(x, 0, z);
        // Colliders are separate children left at the car's local origin; only the visual wheel
        // transforms are moved.
        return Obj("collider" + name, car.transform).AddComponent<WheelCollider>();
    }
}
