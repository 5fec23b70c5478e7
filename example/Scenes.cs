// The scenes, built in code when SceneManager.sceneLoaded fires (the engine would load them from
// scene files). Every field that the scripts read is set, and every button calls the handler that
// its name selects. Blank objects stand for the art.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        if (!active) g.SetActive(false);
        return g;
    }

    static GameObject Go(string name, GameObject parent, bool active = true) => Go(name, parent.transform, active: active);

    static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

    static Collider Sphere(GameObject g, float radius, bool trigger = false)
    {
        var c = Add<Collider>(g);
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static Button Btn(string name, GameObject parent, Action<Button> handler, bool active = true)
    {
        var b = Add<Button>(Go(name, parent, active));
        b.onClick.AddListener(() => handler(b));
        return b;
    }

    static Text Txt(string name, GameObject parent, bool active = true) => Add<Text>(Go(name, parent, active));

    static T[] Each<T>(int count, Func<int, T> make) => Enumerable.Range(1, count).Select(make).ToArray();

    public static void MainMenu()
    {
        var sound = Add<SoundManager>(Go("SoundManager"));
        sound.SoundEffectSource = Add<AudioSource>(sound.gameObject);
        sound.BackGroundSoundSOurce = Add<AudioSource>(sound.gameObject);
        Add<AdsManager>(Go("AdsManager"));
        Add<StartAppBackPlugin>(Go("StartAppBackPlugin"));
        Add<EssentialLinks>(Go("EssentialLinks"));
        var particles = Add<EnableUIParticles>(Go("EnableUIParticles"));
        particles.particles = Go("particles", particles.gameObject, false);

        var canvas = Go("Canvas");
        var m = Add<MainMenuController>(canvas);
        m.Objects3D = Go("Objects3D", active: false);
        m.Arrows3D = Go("Arrows3D", active: false);
        m.MainObjectGO = Go("MainObjectGO");
        m.MainObjectGo2 = Go("MainObjectGo2");
        m.stoppingPoints = Each(3, i => Go("stoppingPoint" + i, x: (i - 1) * 5));
        m.ButtonClick = new AudioClip("click");
        m.Swipe = new AudioClip("swipe");
        Action<Button> menu = m.mainMenubuttonClick;

        var panel = m.mainMenupanel = Go("mainMenupanel", canvas);
        foreach (var name in new[] { "play", "settings", "rateus", "more", "exit" }) Btn(name, panel, menu);
        m.freecashButton = Btn("freecash", panel, b => m.showVP(), false).gameObject;
        m.cashText = Txt("cashText", panel);

        panel = m.modeSelectionPanel = Go("modeSelectionPanel", canvas, false);
        m.modesButtonsList = Each(4, i => Btn(i.ToString(), panel, m.modesButtonClick).gameObject);
        foreach (var mode in m.modesButtonsList) mode.GetComponent<Button>().interactable = false;
        Btn("time", panel, menu);
        Btn("modesback", panel, menu);

        panel = m.levelSelectionPanel = Go("levelSelectionPanel", canvas, false);
        m.levelsButtonList = Each(4, i =>
        {
            var level = Btn(i.ToString(), panel, m.LevelsButtonClick).gameObject;
            Add<Stars>(level).stars = Each(3, s => Add<Image>(Go("star", level, false)).gameObject);
            return level;
        });
        Btn("levelsback", panel, menu);

        panel = m.weaponSelectionPanel = Go("weaponSelectionPanel", canvas, false);
        foreach (var name in new[] { "archers", "arrows", "gunsback" }) Btn(name, panel, menu);
        m.ArchersUI = Go("ArchersUI", panel);
        Each(3, i => Btn(i.ToString(), m.ArchersUI, m.gunselectionMovement));
        m.ArrowsUI = Go("ArrowsUI", panel, false);
        Each(2, i => Btn(i.ToString(), m.ArrowsUI, m.ArrowselectionMovement));
        m.gunProperties = Each(3, i => Go("gunProperties" + i, panel, false));
        m.ArrowProperties = Each(2, i => Go("ArrowProperties" + i, panel, false));
        m.gunsPrices = new[] { 0, 300, 600 };
        m.ArrowPrices = new[] { 0, 200 };
        m.price = Go("price", panel, false);
        m.priceText = Txt("priceText", m.price);
        m.lockGO = Go("lockGO", panel, false);
        m.buyButton = Btn("buy", panel, b => m.weaponBuyButtonClick(), false).gameObject;
        m.buyButton2 = Btn("buyarrow", panel, b => m.ArrowBuyButtonClick(), false).gameObject;
        m.playButtonGo = Btn("playgame", panel, menu).gameObject;

        panel = m.settingsPanel = Go("settingsPanel", canvas, false);
        m.soundOn = new[] { Btn("soundon", panel, menu).gameObject, Btn("soundoff", panel, menu).gameObject };
        Btn("closesettings", panel, menu);

        m.VP = Go("VP", canvas, false);
        Btn("watch", m.VP, b => m.showRewardedVideoLevels());
        Btn("close", m.VP, b => m.ShowNVP(false));
        m.NVP = Go("NVP", canvas, false);
        Btn("ok", m.NVP, b => m.ShowNVP(false));
        m.loadingPanel = Go("loadingPanel", canvas, false);
    }

    public static void Gameplay()
    {
        var prefabs = Go("prefabs", active: false).transform;
        var bullet = Go("bullet", prefabs, tag: "Bullet");
        Add<MoverBullet>(bullet).Speed = 0.5f;
        Add<BulletDamage>(bullet).bulletDamage = 5;
        Sphere(bullet, 0.1f, true);
        var body = Go("deadBody", prefabs);
        Add<DestroyDeadBody>(body).secondsToDestroyMe = 3;
        Add<Rigidbody>(Go("corpse", body));
        var explosion = Go("explosion", prefabs);
        var blast = Go("explosionBlast", prefabs);
        var wreck = Go("wreck", prefabs);
        Add<destroyedHeli>(wreck).explosion = explosion;
        Add<Rigidbody>(wreck);
        Sphere(wreck, 0.3f);
        var deathScene = Add<slowMotionEffect>(Go("deathScene", prefabs));
        deathScene.timescaleValue = 0.25f;
        deathScene.destroyTimeValue = 0.5f;
        var level = Level(prefabs, bullet, body, wreck, deathScene.gameObject);

        var player = Go("FPS Player", tag: "Player");
        Add<splineMove>(player).speed = 5;
        var walk = Add<PlayerAutoMovement>(player);
        var health = Add<PlayerHealth>(player);
        health.health = 100;
        health.stars = new GameObject[0];
        Add<FPSPlayer>(player);
        Sphere(player, 1f);
        Go("PS", player.transform, y: 0.5f, tag: "PS");
        var view = Go("camera", player.transform, y: 1.6f);
        Add<Camera>(view);
        var redDot = Add<RedDot>(view);
        walk.archerBody = Go("archerBody", player);
        Add<MeshRenderer>(walk.archerBody);
        walk.ArcherTextures = Each(3, i => new Material("archer" + i));

        var canvas = Go("Canvas");
        var g = Add<GameController>(canvas);
        g.player = player;
        g.levelsPrefabs = Each(15, i => level);
        g.LevelTimer = Each(15, i => 20f);
        g.ObjectivesText = Each(15, i => "Level " + i + ": kill the soldiers, the board and the helicopter");
        g.reward = Each(15, i => 100 + 10 * i);
        g.ArcherArrows = Each(2, i => Go("arrow" + i, view));
        g.explosiveObject = explosion;
        g.explosiveObjectBlast = blast;
        g.HeadShotSound = new AudioClip("headshot");
        g.GameWinSound = new AudioClip("win");
        Action<Button> click = g.gamePlayButtonClick;

        var pause = Btn("pause", canvas, click).gameObject;
        g.healthGO = Go("healthGO", canvas);
        g.healthImage = Add<Image>(Go("healthImage", g.healthGO));
        health.healthImageGo = g.healthImage.gameObject;
        g.timerGO = Go("timerGO", canvas, false);
        g.timerText = Txt("timerText", g.timerGO);
        g.remainingEnemiesText = Txt("remainingEnemiesText", canvas);
        g.popupTextGo = Txt("popupTextGo", canvas, false).gameObject;
        g.AimObject = Add<Image>(Go("AimObject", canvas)).gameObject;
        redDot.pointRed = g.AimObject;
        g.UI = new[] { pause, g.remainingEnemiesText.gameObject, g.AimObject };

        g.objectivePanel = Go("objectivePanel", canvas);
        g.objectiveText = Txt("objectiveText", g.objectivePanel);
        g.objectiveOKButton = Btn("Okay", g.objectivePanel, click, false).gameObject;
        g.pausePanel = Go("pausePanel", canvas, false);
        Btn("resume", g.pausePanel, click);
        Btn("home", g.pausePanel, click);
        g.winPanel = Go("winPanel", canvas, false);
        foreach (var name in new[] { "next", "home", "levels" }) Btn(name, g.winPanel, click);
        g.losePanel = Go("losePanel", canvas, false);
        foreach (var name in new[] { "restart", "home", "levels" }) Btn(name, g.losePanel, click);
        g.VP = Go("VP", canvas, false);
        Btn("watch", g.VP, b => g.showRewardedVideoLevels());
        Btn("close", g.VP, b => g.ShowNVP(false));
        g.NVP = Go("NVP", canvas, false);
        Btn("ok", g.NVP, b => g.ShowNVP(false));
        g.loadingPanel = Go("loadingPanel", canvas, false);
    }

    /// <summary>The one level layout that every level uses: a path with two stop points, wave 1 of two
    /// soldiers, wave 2 of a board and a helicopter.</summary>
    static GameObject Level(Transform prefabs, GameObject bullet, GameObject body, GameObject wreck, GameObject deathScene)
    {
        var level = Go("level", prefabs);
        var l = Add<LevelController>(level);
        l.playerPath = Go("playerPath", level);
        Add<PathManager>(l.playerPath);
        foreach (var z in new[] { 0, 10, 20, 30 }) Go("waypoint", l.playerPath.transform, z: z);
        Sphere(Go("SP", level.transform, z: 10, tag: "SP"), 0.5f, true);
        Sphere(Go("SP", level.transform, z: 20, tag: "SP"), 0.5f, true);
        l.wavesEnemies = new[] { 2, 2 };
        l.TotalEnemies = 4;
        l.DeathSceneCameraEffect = deathScene;

        var wave1 = Go("wave1", level, false);
        foreach (var x in new[] { -4f, 4f }) Soldier(wave1, x, bullet, body);

        var wave2 = Go("wave2", level, false);
        var boards = Go("boards", wave2.transform, x: 4, y: 1.5f, z: 26);
        var board = Go("board", boards, false);
        var target = Go("C1", board);
        Add<BoardH>(target);
        Add<Rigidbody>(target).isKinematic = true;
        target.GetComponent<Rigidbody>().useGravity = false;
        Sphere(target, 0.6f);
        Add<BoardEnableer>(boards).boards = new[] { board };

        var heli = Go("helicopter", wave2.transform, x: -15, y: 6, z: 30);
        Add<RotateAndMove>(heli).moveX = 0.05f;
        var firing = Add<HeliFiring>(heli);
        firing.bullet = bullet;
        firing.shootingParticles = Go("heliGun", heli.transform, y: -1);
        firing.shootingAccuracy = 1.5f;
        firing.firesnd = new AudioClip("helifire");
        Add<AudioSource>(heli);
        Add<Health>(heli).deadBody = wreck;
        Sphere(heli, 1f, true);
        var metal = Go("Metal", heli.transform, tag: "Metal");
        Sphere(metal, 1f);
        Add<HitLocation>(metal).parent = heli.transform;
        Add<rotatingScript1>(Go("rotor", heli.transform, y: 1));
        Add<Wheel>(Go("tailRotor", heli.transform, z: -3)).Axis = new Vector3(0, 0, 720);
        Sphere(Go("SA", wave2.transform, y: 6, z: 30, tag: "SA"), 6f, true);
        Sphere(Go("ground", level.transform, y: -100, z: 30), 100f);
        l.waves = new[] { wave1, wave2 };
        return level;
    }

    static void Soldier(GameObject wave, float x, GameObject bullet, GameObject body)
    {
        var path = Go("soldierPath", wave);
        Go("waypoint", path.transform, x: x, z: 18);
        Go("waypoint", path.transform, x: x * 1.5f, z: 18);
        var s = Go("soldier", wave.transform, x: x, z: 18);
        var ai = Add<AIEnemy>(s);
        ai.path = path;
        ai.bullet = bullet;
        ai.shootingParticles = Go("muzzle", s.transform, y: 1.5f);
        ai.muzzleFlashParticles = Go("muzzleFlash", s.transform, y: 1.5f);
        Add<MeshRenderer>(ai.muzzleFlashParticles);
        ai.shootingAccuracy = 0.2f;
        ai.shootingCounter = 1;
        ai.crouchTime = 0.5f;
        ai.firingTime = 1f;
        ai.FireRate = 0.5f;
        ai.bulletDamage = 5;
        ai.firesnd = new AudioClip("fire");
        Add<NavMeshAgent>(s).speed = 2;
        Add<Animation>(s);
        Add<AudioSource>(s).clip = new AudioClip("voiceover");
        Add<playVoiceover>(s);
        Add<Health>(s).deadBody = body;
        foreach (var (name, y, radius) in new[] { ("NeckHead", 1.7f, 0.2f), ("Body", 1f, 0.45f) })
        {
            var box = Go(name, s.transform, y: y, tag: "Flesh");
            Sphere(box, radius);
            Add<HitLocation>(box).parent = s.transform;
        }
    }

    public static void InputDemo()
    {
        var path = Go("cameraPath");
        Add<PathManager>(path);
        foreach (var (x, z) in new[] { (0, 0), (0, 5), (5, 5) }) Go("waypoint", path.transform, x: x, z: z);
        var view = Go("camera");
        Add<Camera>(view);
        var move = Add<splineMove>(view);
        move.pathContainer = path.GetComponent<PathManager>();
        move.speed = 2;
        Add<CameraInputDemo>(view);
        var bob = Add<CPC_DEMO_UpDown>(Go("upDown"));
        bob.height = 1;
        bob.speed = 1;
    }
}
