using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The scenes and prefabs an editor would hold, built from the game's classes and wired as the
/// inspector would wire them. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    public class Level
    {
        public GameSpawner spawner;
        public CoinsStars coinsStars;
        public Timer timer;
        public Tutorial tutorial;
        public GameObject[] coins;
        public GameObject goldCoin, tutorialTrigger, finish, fallZone;
    }

    /// <summary>
    /// Lets frames of 0.1 s pass, as the engine does while the player plays.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(0.1f);
    }

    /// <summary>
    /// The physics engine's part: both sides of a trigger contact get OnTriggerEnter with the other's collider.
    /// </summary>
    public static void Enter(GameObject car, GameObject other)
    {
        other.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        car.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    static GameObject Make(string name, Transform parent, string text = null, bool active = true, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        if (text != null)
            go.AddComponent<Text>().text = text;
        go.SetActive(active);
        return go;
    }

    static T[] Blank<T>(string name, int count) where T : Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    /// <summary>
    /// The six car prefabs. Start a new scene after this so that they stay as assets.
    /// </summary>
    public static GameObject[] Cars()
    {
        Texture[] paints = Blank<Texture>("Paint", 3), flags = Blank<Texture>("Flag", 3);
        Sprite[] paintIcons = Blank<Sprite>("PaintIcon", 3);
        AudioClip gameOverClip = new AudioClip { name = "GameOverClip" };
        GameObject[] cars = new GameObject[6];
        for (int i = 0; i < cars.Length; i++)
        {
            GameObject car = Make("Car" + i, null);
            car.tag = "Player";
            car.AddComponent<Collider>();
            car.AddComponent<RCC_CarControllerV3>();
            SelectableWheels wheels = car.AddComponent<SelectableWheels>();
            wheels.wheels = new SelectableWheels.WheelsSet[2];
            for (int set = 0; set < wheels.wheels.Length; set++)
            {
                wheels.wheels[set] = new SelectableWheels.WheelsSet();
                for (int w = 0; w < 4; w++)
                    wheels.wheels[set].wheelsSet[w] = Make("Wheel" + set + "." + w, car.transform);
            }
            wheels.price = new[] { 0, 200 };
            SelectableSkins skins = car.AddComponent<SelectableSkins>();
            skins.skins = paints;
            skins.skinGui = paintIcons;
            skins.price = new[] { 0, 150, 300 };
            skins.mat = new Material { name = "Paint of car " + i };
            SelectableSkinsFlag flag = Make("Flag", car.transform).AddComponent<SelectableSkinsFlag>();
            flag.skins = flags;
            flag.price = new[] { 0, 100, 150 };
            flag.mat = new Material { name = "Flag of car " + i };
            Falling falling = car.AddComponent<Falling>();
            falling.tag = "FallZone";
            falling.audio = gameOverClip;
            Make("Sound", car.transform).AddComponent<AudioSource>().Play();
            cars[i] = car;
        }
        return cars;
    }

    /// <summary>
    /// A panel's GUI, wired into the fields that the garage's four controllers share by name.
    /// </summary>
    static GameObject Panel(dynamic controller, Transform ui, string name, bool active, GameObject money)
    {
        GameObject panel = Make(name, ui, null, active);
        controller.buttonSelect = Make(name + "Select", panel.transform, "Select");
        controller.buttonBuy = Make(name + "Buy", panel.transform, "Buy");
        controller.textPrice = Make(name + "Price", panel.transform, "");
        controller.dialogBuying = Make(name + "BuyDialog", panel.transform, "Buy it?", false);
        controller.dialogNoMoney = Make(name + "NoMoneyDialog", panel.transform, "Not enough coins", false);
        controller.textMoney = money;
        return panel;
    }

    public static GarageController Garage(GameObject[] cars)
    {
        Transform ui = Make("Canvas", null).transform;
        GameObject money = Make("Money", ui, "");
        Transform spawnPoint = Make("SpawnPoint", null).transform;
        GameObject garage = Make("Garage", null);

        GarageController controller = garage.AddComponent<GarageController>();
        Transform carPanel = Panel(controller, ui, "Car", true, money).transform;
        controller.carPrefabs = cars;
        controller.carPrices = new[] { 0, 100, 250, 500, 1000, 3 };
        controller.spawnPoint = spawnPoint;
        controller.textGoldCoins = Make("GoldCoinsAmount", Make("GoldCoins", ui).transform, "");
        controller.textSelected = Make("Selected", carPanel, "Selected");
        controller.goldCoinsPrice = Make("GoldCoinsPrice", carPanel, "Price: 3 Gold Coins");

        WheelGarageController wheels = garage.AddComponent<WheelGarageController>();
        wheels.panelWheels = Panel(wheels, ui, "Wheels", false, money);
        SkinsFlagGarageController flags = garage.AddComponent<SkinsFlagGarageController>();
        flags.panelSkins = Panel(flags, ui, "Flags", false, money);
        SkinsGarageController skins = garage.AddComponent<SkinsGarageController>();
        skins.panelSkins = Panel(skins, ui, "Skins", false, money);
        skins.skinsImage = Enumerable.Range(0, 3).Select(i => Make("SkinIcon" + i, skins.panelSkins.transform).AddComponent<Image>()).ToArray();

        Make("Ads", null).AddComponent<AdsManager>().rewardCoins = 250;
        GameObject cam = Make("Camera", null);
        cam.AddComponent<Camera>();
        MouseOrbitImproved orbit = cam.AddComponent<MouseOrbitImproved>();
        orbit.target = spawnPoint;
        orbit.pinchSpeed = 0.1f;
        return controller;
    }

    static GameObject Coin(string name, bool gold, CoinsStars coinsStars)
    {
        GameObject coin = Make(name, null);
        coin.AddComponent<Collider>();
        ColliderEventTrigger trigger = coin.AddComponent<ColliderEventTrigger>();
        trigger.onEnter = new ColliderEventTrigger.ColliderEvent();
        trigger.onStay = new ColliderEventTrigger.ColliderEvent();
        trigger.onExit = new ColliderEventTrigger.ColliderEvent();
        trigger.onEnter.AddListener(c => coinsStars.CoinsCollected(gold));
        trigger.onEnter.AddListener(c => coin.SetActive(false));
        return coin;
    }

    static GameObject Zone(string name, string tag = "Untagged")
    {
        GameObject zone = Make(name, null);
        zone.tag = tag;
        zone.AddComponent<Collider>();
        return zone;
    }

    public static Level LevelScene(GameObject[] cars, int levelNum)
    {
        Level level = new Level();
        Transform ui = Make("Canvas", null).transform;
        Transform hud = Make("Hud", ui).transform;
        GameObject controls = Make("Controls", ui);
        GameObject gameOver = Make("GameOver", ui, "Game Over", false);
        GameObject music = Make("Music", null);
        music.AddComponent<AudioSource>();
        Make("InGameMusic", music.transform).AddComponent<AudioSource>().Play();
        GameObject cam = Make("Camera", null);
        cam.AddComponent<Camera>();

        level.spawner = Make("Spawner", null).AddComponent<GameSpawner>();
        level.spawner.transform.position = new Vector3(0, 1, 0);
        level.spawner.carPrefabs = cars;
        level.spawner.cam = cam.AddComponent<FollowTarget>();
        level.spawner.buttons = controls.AddComponent<RotateCar>();
        level.spawner.musicPlayer = music.GetComponent<AudioSource>();
        level.spawner.gameOver = gameOver;

        level.coinsStars = hud.gameObject.AddComponent<CoinsStars>();
        level.coinsStars.Star1 = Make("Star1", hud, null, false);
        level.coinsStars.Star2 = Make("Star2", hud, null, false);
        level.coinsStars.Star3 = Make("Star3", hud, null, false);
        level.coinsStars.coinsForStar1 = 5;
        level.coinsStars.coinsForStar2 = 10;
        level.coinsStars.coinsForStar3 = 15;
        level.coinsStars.coinsAmountTxt = Make("CoinsAmount", hud, "0").GetComponent<Text>();
        level.coins = Enumerable.Range(0, 15).Select(i => Coin("Coin" + i, false, level.coinsStars)).ToArray();
        level.goldCoin = Coin("GoldCoin", true, level.coinsStars);

        GameObject time = Make("Time", hud, "");
        level.timer = time.AddComponent<Timer>();
        level.timer.timer = time.GetComponent<Text>();

        level.tutorial = Make("Tutorial", ui).AddComponent<Tutorial>();
        level.tutorial.buttonsParent = controls.transform;
        level.tutorial.backGas = Make("GasBack", level.tutorial.transform, null, false);
        level.tutorial.dialogGas = Make("GasHint", level.tutorial.transform, "Press Gas", false);
        level.tutorial.buttonGas = Make("Gas", controls.transform, "Gas", true, typeof(RectTransform), typeof(Animator));
        level.tutorial.backNos = Make("NosBack", level.tutorial.transform, null, false);
        level.tutorial.dialogNos = Make("NosHint", level.tutorial.transform, "Hold NOS", false);
        level.tutorial.dialogBoost = Make("BoostHint", level.tutorial.transform, "Now press Gas", false);
        level.tutorial.buttonNos = Make("NOS", controls.transform, "NOS", true, typeof(RectTransform), typeof(Animator));
        level.tutorial.buttonNos.GetComponent<Animator>().enabled = false;
        level.tutorialTrigger = Zone("TutorialTrigger");
        level.tutorialTrigger.AddComponent<TutorialTrigger>().eventNum = 1;

        level.finish = Zone("Finish");
        level.finish.AddComponent<LevelUnlock>().currentLevelNum = levelNum;
        level.fallZone = Zone("FallZone", "FallZone");
        Make("Mute", null).AddComponent<Mute>();
        return level;
    }

    public static LevelsLock Menu()
    {
        Transform ui = Make("Canvas", null).transform;
        LevelsLock levels = Make("Levels", ui).AddComponent<LevelsLock>();
        levels.buttons = new Button[12];
        levels.coinStars = new GameObject[12];
        levels.goldCoin = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject button = Make("Level" + (i + 1), levels.transform);
            levels.buttons[i] = button.AddComponent<Button>();
            Make("Lock", button.transform);
            levels.coinStars[i] = Make("Stars", button.transform);
            for (int star = 1; star <= 3; star++)
                Make("Star" + star, levels.coinStars[i].transform);
            levels.goldCoin[i] = Make("GoldCoin", button.transform);
        }

        Settings settings = Make("Settings", ui).AddComponent<Settings>();
        settings.mute = Make("MuteToggle", settings.transform).AddComponent<Toggle>();
        settings.qualityDrop = Make("Quality", settings.transform).AddComponent<Dropdown>();
        Make("Music", null).AddComponent<AudioSource>().Play();
        Make("Mute", null).AddComponent<Mute>();
        return levels;
    }
}
