// The host's part that the Unity editor's scenes and prefabs hold, set up in code: scene 0 (loading),
// scene 1 (the game) and the Resources prefabs. Art is a blank placeholder: objects carry names,
// positions and components, nothing drawn.
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene here is a method that only builds objects and wires fields. Engine.Load runs it with
/// settingUp set, so no script added here gets Awake or OnEnable until the whole scene exists and
/// its roots are activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before any scene load, because Engine.Load calls scenes[index] directly and an
    /// index that is not registered throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.Scene(0, Loading);
        Engine.Scene(1, Game);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and z are offsets from the parent, and y is
    /// always 0. An object built inactive keeps its scripts asleep until a later SetActive(true)
    /// wakes them.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, float z = 0, float x = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// The stub Image starts full at 1, so the fill is always set here; fillAmount clamps any value
    /// outside 0..1.
    /// </summary>
    static Image Bar(string name, Transform parent, float fill)
    {
        var bar = Obj(name, parent).AddComponent<Image>();
        bar.fillAmount = fill;
        return bar;
    }

    /// <summary>
    /// With a null onClick, Host can click the button but nothing happens, because it invokes with
    /// ?. on onClick. The object is returned so callers can keep it to show or hide.
    /// </summary>
    static GameObject Btn(string name, Transform parent, Action onClick = null)
    {
        var go = Obj(name, parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }

    /// <summary>
    /// The Collider is added before the script because Host's enter and exit find a trigger through
    /// GetComponent&lt;Collider&gt; on the named object. The script is returned so the caller can
    /// set its fields.
    /// </summary>
    static T Trigger<T>(string name, Transform parent, float z, float x = 0) where T : Component, new()
    {
        var go = Obj(name, parent, true, z, x);
        go.AddComponent<Collider>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each level gets three root markers across the road at the level's start. For example, level
    /// 2 gives Level2POS0 to Level2POS2 at x -10, 0 and 10, all at z 200.
    /// </summary>
    static GameObject[] Points(string name, int level) =>
        Enumerable.Range(0, 3).Select(k => Obj(name + k, null, true, 200 * (level - 1), 10 * k - 10)).ToArray();

    // Four cars crossing the road, each with a wider near-miss trigger; named car11..car14 for level 1.
    static GameObject Traffic(string name, int level, bool carsActive)
    {
        var traffic = Obj(name);
        for (int k = 1; k <= 4; k++)
        {
            // The cars are 45 apart from the level's start: for level 2 and k 3 this gives z 335
            // and the name car23.
            float z = 200 * (level - 1) + 45 * k;
            var enemy = Obj("car" + (level * 10 + k), traffic.transform, carsActive, z);
            enemy.AddComponent<Collider>();
            enemy.AddComponent<EnemyScript>();
            // splineMove wraps back to its first waypoint, so each car swings between x -15 and x
            // 15 at its own z, starting from x 0.
            enemy.AddComponent<splineMove>().waypoints = new[] { new Vector3(-15, 0, z), new Vector3(15, 0, z) };
            // At local z 0 the edge trigger sits on its car and moves with it.
            Trigger<EdgeScoreScript>("edge" + (level * 10 + k), enemy.transform, 0);
        }
        return traffic;
    }

    static void Loading()
    {
        var screen = Obj("LoadingScreen").AddComponent<LoadingScreen>();
        screen.loadingScreenobj = Obj("LoadingPanel", screen.transform, false);
        screen.slider = Bar("LoadingBar", screen.loadingScreenobj.transform, 0);
        screen.counter = Label("Percent", screen.loadingScreenobj.transform);
        // The panel starts inactive, with its bar at 0 and an empty percent label, so at first
        // only the Play button shows.
        Btn("Play", screen.transform, screen.loadingscreen);
    }

    static void Game()
    {
        var scripts = Obj("GameManager");
        var handler = scripts.AddComponent<GamePlayHandler>();
        var menu = scripts.AddComponent<MainMenuScript>();
        var quality = scripts.AddComponent<chnagequality>();
        var garage = scripts.AddComponent<BusSelectionScriptNew>();
        // While disabled, the garage script gets no Start or Update from Engine.Frame until the
        // Garage button enables it.
        garage.enabled = false;

        // The bus: CarClass first, so that checkPosScript reads the distance refreshed in the same frame.
        var bus = Obj("Bus");
        var car = bus.AddComponent<CarClass>();
        var check = bus.AddComponent<checkPosScript>();
        var look = bus.AddComponent<TestLookAt>();
        var particles = bus.AddComponent<ParticleScript>();
        car.startMarker = bus.transform;
        car.TargetPos = Obj("TargetPos", null, true, 10).transform;
        car.carMovingSound = bus.AddComponent<AudioSource>();
        car.carIdleSound = bus.AddComponent<AudioSource>();
        car.carCrashSound = bus.AddComponent<AudioSource>();
        car.SkidSound = bus.AddComponent<AudioSource>();
        look.tire1 = Obj("Tire1", bus.transform).AddComponent<TrailRenderer>();
        look.tire2 = Obj("Tire2", bus.transform).AddComponent<TrailRenderer>();
        particles.crashParticle = Obj("CrashParticle", bus.transform).AddComponent<ParticleSystem>();
        particles.crashFireParticle = Obj("CrashFireParticle", bus.transform).AddComponent<ParticleSystem>();
        handler.CARS = bus.transform;
        handler.carsPos = Obj("CarsPos").transform;
        // The models are children of Bus, so they move with it. Host's enter and exit act through
        // the first active object holding CarSpeedScript, which is Bus0 if every model stays
        // active. Speeds run from 3 for Bus0 to 16 for Bus13.
        handler.myCars = Enumerable.Range(0, 14).Select(k =>
        {
            var model = Obj("Bus" + k, bus.transform);
            model.tag = "Player";
            model.AddComponent<MeshRenderer>();
            model.AddComponent<Collider>();
            model.AddComponent<CarSpeedScript>().carSpeed = 3 + k;
            return model;
        }).ToArray();

        // These are only named root objects; nothing here keeps a reference to them.
        foreach (var sound in new[] { "buttonclick", "traffic", "BGSound", "Fail", "diamond" }) Obj(sound).AddComponent<AudioSource>();
        handler.YeahSound = Obj("YeahSound").AddComponent<AudioSource>();
        handler.Firstcam = Obj("Firstcam");
        handler.Secondcam = Obj("Secondcam", null, false);

        // Traffic, scenery and the triggers along the road; each level's stretch is 200 units.
        handler.Level1Traffic = Traffic("Level1Traffic", 1, false);
        // Levels 2 and 3 are built with their cars active, and then the whole root is deactivated,
        // so the cars wake only when the root is switched on. Level 1's root stays active with its
        // cars off.
        handler.Level2Traffic = Traffic("Level2Traffic", 2, true);
        handler.Level3Traffic = Traffic("Level3Traffic", 3, true);
        handler.Level2Traffic.SetActive(false);
        handler.Level3Traffic.SetActive(false);
        // These Resources copies carry the same names with their cars off. Resource unlists them,
        // so Find and FindObjectsOfType miss them, and only Instantiate copies, named with
        // (Clone), enter the scene.
        Engine.Resource("Level2Traffic", Traffic("Level2Traffic", 2, false));
        Engine.Resource("Level3Traffic", Traffic("Level3Traffic", 3, false));
        var targets = Obj("Targets");
        // This makes 60 markers 10 apart, from z 0 to z 590, across the three stretches. The tree
        // exists only as the Targets prefab.
        for (int k = 0; k < 60; k++) Obj("Target" + k, targets.transform, true, 10 * k);
        Engine.Resource("Targets", targets);
        handler.ENV = new[] { "city", "farm", "snow" }.Select(name =>
        {
            var env = Obj(name);
            for (int k = 1; k <= 3; k++) Trigger<DiamondScript>("diamond" + k, env.transform, 45 * k - 20);
            // The diamonds sit at local z 25, 70 and 115. Once unlisted, an environment is out of
            // the scene's lists, so Host can reach its diamonds only on an Instantiate copy.
            Engine.Unlist(env);
            return env;
        }).ToArray();
        handler.Level1POS = Points("Level1POS", 1);
        handler.Level2POS = Points("Level2POS", 2);
        handler.Level3POS = Points("Level3POS", 3);
        // The spawn triggers sit at the starts of level 2's and level 3's stretches, and EnvOff
        // sits 20 past the first.
        Trigger<EnvSpawnScript>("EnvSpawn1", null, 200);
        Trigger<EnvSpawnScript>("EnvSpawn2", null, 400);
        Trigger<EnvOffScript>("EnvOff", null, 220).oldEnv = Obj("StartArea");

        // The main menu, the play buttons and the dialogs.
        var ui = Obj("MainSelectionMenu").transform;
        var main = Obj("MainMenuButtons", ui).transform;
        var play = Obj("GamePlayButtons", ui, false).transform;
        menu.MainMenuButtons = main.gameObject;
        menu.GamePlayButtons = play.gameObject;
        // Play only swaps the two button groups; no game script is called.
        Btn("Play", main, () => { main.gameObject.SetActive(false); play.gameObject.SetActive(true); });
        Btn("Garage", main, () =>
        {
            // The lambda reads the garage's fields at click time, so it can use CarSelectionMenu
            // and the others, which are assigned further down.
            garage.CarSelectionMenu.SetActive(true);
            garage.CarSelectionScene.SetActive(true);
            garage.MainSelectionMenu.SetActive(false);
            garage.MainSelectionScene.SetActive(false);
            // Turning handler and menu off stops their Update. Enabling the garage calls its
            // OnEnable at once and its Start on the next frame.
            handler.enabled = false;
            menu.enabled = false;
            garage.enabled = true;
        });
        quality.soundoffbtn = Btn("SoundOff", main, quality.soundoff);
        quality.soundonbtn = Btn("SoundOn", main, quality.soundon);
        menu.BestScoreText = Label("BestScore", main);

        Btn("Tap", play, car.onTapClick);
        Btn("Pause", play, handler.pauseButtonClicked);
        Btn("Camera", play, handler.CameraButtonClicked);
        (check.CurrentScoreText = Label("Score", play)).text = "0";
        handler.LevelCurrent = Label("LevelCurrent", play);
        handler.LevelNext = Label("LevelNext", play);
        // One Image is shared, so handler and car both write the same level bar.
        handler.ProgresssBar = car.ProgressBar = Bar("LevelBar", play, 0);
        handler.DiamondText = Label("DiamondText", play);
        handler.tapToStart = Obj("TapToStart", play);

        var pause = (handler.PauseDialouge = Obj("PauseDialog", ui, false)).transform;
        Btn("Resume", pause, handler.resumeButtonClicked);
        Btn("Restart", pause, handler.RestartBtnClicked);
        Btn("Home", pause, handler.HomebuttonClicked);
        var revive = (handler.ReviveDialouge = Obj("ReviveDialog", ui, false)).transform;
        Btn("Video", revive, handler.VideoButtonClicked);
        Btn("Diamonds", revive, handler.give3DiamondToReviveButtonClicked);
        Btn("NoThanks", revive, handler.noThanksClicked);
        handler.watchFillBar = Bar("ReviveBar", revive, 1);
        handler.watchFillBarCount = Label("ReviveCount", revive);
        var fail = (handler.failDialouge = Obj("FailDialog", ui, false)).transform;
        // Restart and Home exist in both PauseDialog and FailDialog. Host presses the first
        // visible button with a given name, so when both dialogs show, the pause dialog's button,
        // built first, is the one pressed.
        Btn("Restart", fail, handler.RestartBtnClicked);
        Btn("Home", fail, handler.HomebuttonClicked);
        handler.BestScoreText = Label("FailBest", fail);
        handler.CurrentScoreText = Label("FailScore", fail);
        handler.DiamondTextfailDialouge = Label("FailDiamonds", fail);
        handler.TotalCashTextfailDialouge = Label("FailCash", fail);
        Btn("Ok", (handler.notEnoughDiamonds = Obj("NotEnoughDiamonds", ui, false)).transform, handler.notEnoughDiamondsOk);
        Btn("Continue", (handler.CompleteDialouge = car.CompleteDia = Obj("CompleteDialog", ui, false)).transform, handler.CompleteresumeButtonClicked);
        var shop = menu.ShopeBox = Obj("ShopBox", ui, false);
        Btn("Close", shop.transform, () => shop.SetActive(false));
        handler.DiamondAnim = Obj("DiamondAnim", ui, false);
        handler.TextAnim = Obj("TextAnim", ui, false);

        // The garage: its menu and the 14 bus models; bus 0 is free, then prices rise.
        garage.MainSelectionMenu = ui.gameObject;
        garage.MainSelectionScene = Obj("MainSelectionScene");
        var shed = (garage.CarSelectionMenu = Obj("CarSelectionMenu", null, false)).transform;
        garage.CarSelectionScene = Obj("CarSelectionScene", null, false);
        garage.Cars = Enumerable.Range(0, 14).Select(k => Obj("GarageBus" + k, garage.CarSelectionScene.transform)).ToArray();
        // Prices rise 500 per bus: bus 0 costs 0 and bus 13 costs 6500.
        garage.busPrices = Enumerable.Range(0, 14).Select(k => 500 * k).ToArray();
        garage.cashText = Label("Cash", shed);
        garage.BusPriceText = Label("Price", shed);
        garage.Locked = Obj("Lock", shed);
        Btn("Left", shed, garage.LeftButtonClicked);
        Btn("Right", shed, garage.RightButtonClicked);
        garage.BuyButton = Btn("Buy", shed, garage.BuyButtonClicked);
        garage.SelectButton = Btn("Select", shed, garage.SelectButtonClicked);
        Btn("Back", shed, garage.BackButtonClicked);
        garage.VideoButton = Btn("Video", shed, garage.VideoButtonClicked);
        garage.unlockAll = Btn("UnlockAll", shed);
        var buy = (garage.BuyDialog = Obj("BuyDialog", shed, false)).transform;
        Btn("Yes", buy, garage.YesButtonClickedBuyDialog);
        Btn("No", buy, garage.NoButtonClickedBuyDialog);
        Btn("Ok", (garage.NotEnoughCashDialog = Obj("NotEnoughCash", shed, false)).transform, garage.OkButtonNotEnoughCash);
    }
}
