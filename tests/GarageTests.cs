/*
 * Tests for the garage scene: browsing cars, buying them with coins or gold coins, selecting, free
 * coins, paint, flag and wheel skins, and the orbit camera. Each test seeds PlayerPrefs, opens the
 * garage through Open, calls the controllers' button handlers directly and checks active states,
 * Text contents and saved prefs. RestartedLevelCar builds a level from fresh prefabs in a new
 * scene, so any look a started car shows there must come from the saved PlayerPrefs.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    /// <summary>
    /// Money is stored before the scene is built and one frame runs before the garage is returned,
    /// so every test starts from the garage as it stands after that frame.
    /// </summary>
    GarageController Open(int money)
    {
        PlayerPrefs.SetInt("Money", money);
        GarageController garage = Scenes.Garage(cars);
        Scenes.Frames(1);
        return garage;
    }

    /// <summary>
    /// Single throws unless exactly one car is active, so each call also checks that only one car
    /// is shown at a time.
    /// </summary>
    static int OnShow(GarageController garage) => garage.cars.IndexOf(garage.cars.Single(c => c.activeSelf));

    /// <summary>
    /// Reads the paint material's _MainTex; with the stub Material a texture that was never set
    /// comes back as null.
    /// </summary>
    static Texture Paint(GameObject car) => car.GetComponent<SelectableSkins>().mat.GetTexture("_MainTex");

    /// <summary>
    /// The flag material sits on a child of the car, hence GetComponentInChildren.
    /// </summary>
    static Texture Flag(GameObject car) => car.GetComponentInChildren<SelectableSkinsFlag>().mat.GetTexture("_MainTex");

    /// <summary>
    /// The game restarts with the saved choices and a level's car starts.
    /// </summary>
    GameObject RestartedLevelCar()
    {
        // PlayerPrefs live in a static dictionary, so they outlast Host.NewScene and carry the
        // choices saved in the garage into the level.
        GameObject[] restarted = Scenes.Cars();
        Host.NewScene();
        Scenes.Level level = Scenes.LevelScene(restarted, 1);
        Scenes.Frames(2);
        return level.spawner.cam.target.gameObject;
    }

    [Fact]
    public void BrowsingShowsOneCarAtATimeWithItsPriceAndWrapsBothWays()
    {
        // Car 2 is owned and selected and there are 50 coins, so the garage should open on car 2
        // marked as selected.
        PlayerPrefs.SetInt("SelectedCar", 2);
        PlayerPrefs.SetInt("CarOpened2", 1);
        GarageController garage = Open(50);
        Assert.Equal(2, OnShow(garage));
        Assert.True(garage.textSelected.activeSelf);
        Assert.Equal("Money: 50 Coins", Text(garage.textMoney));
        Assert.True(garage.textGoldCoins.transform.parent.gameObject.activeSelf);

        // Car 3 is not owned: Buy and its 500-coin price show, Select and the selected mark do
        // not, and it shows its first wheel set and a flag texture.
        garage.OnBtnNext();
        Assert.Equal(3, OnShow(garage));
        Assert.True(garage.buttonBuy.activeSelf && garage.textPrice.activeSelf);
        Assert.False(garage.buttonSelect.activeSelf || garage.textSelected.activeSelf);
        Assert.Equal("Price: 500 Coins", Text(garage.textPrice));
        Assert.True(garage.cars[3].GetComponent<SelectableWheels>().wheels[0].wheelsSet[0].activeSelf);
        Assert.NotNull(Flag(garage.cars[3]));

        // Three steps back from 3 reach 0, which shows Select with no CarOpened0 saved; one more
        // step wraps to 5, which shows a gold-coin price instead of the coin price, and Next wraps
        // back to 0.
        garage.OnBtnPrev();
        garage.OnBtnPrev();
        garage.OnBtnPrev();
        Assert.Equal(0, OnShow(garage));
        Assert.True(garage.buttonSelect.activeSelf);
        garage.OnBtnPrev();
        Assert.Equal(5, OnShow(garage));
        Assert.True(garage.goldCoinsPrice.activeSelf);
        Assert.False(garage.textPrice.activeSelf);
        garage.OnBtnNext();
        Assert.Equal(0, OnShow(garage));
    }

    [Fact]
    public void BuyingACarNeedsTheMoneyThenPaysAndSelectsIt()
    {
        // Car 1 costs 100: with 99 coins Buy opens only the no-money dialog; after AddMoney(1) it
        // opens the confirmation, and PlayerBuyCar then pays 100 - 100 = 0 and saves the car as
        // owned and selected.
        GarageController garage = Open(99);
        garage.OnBtnNext();
        garage.OnBtnBuy();
        Assert.True(garage.dialogNoMoney.activeSelf);
        Assert.False(garage.dialogBuying.activeSelf);

        garage.AddMoney(1);
        garage.OnBtnBuy();
        Assert.True(garage.dialogBuying.activeSelf);
        garage.PlayerBuyCar();
        Assert.Equal("Money: 0 Coins", Text(garage.textMoney));
        Assert.Equal(1, PlayerPrefs.GetInt("CarOpened1"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Assert.True(garage.textSelected.activeSelf);
        Assert.False(garage.buttonBuy.activeSelf);
    }

    [Fact]
    public void CarFiveIsJudgedAndPaidInGoldCoins()
    {
        // Car 5, reached by one step back from 0, is judged on ExtraCoinsAmount, not Money: 2 is
        // refused even with 5000 coins.
        PlayerPrefs.SetInt("ExtraCoinsAmount", 2);
        GarageController garage = Open(5000);
        garage.OnBtnPrev();
        garage.OnBtnBuy();
        Assert.True(garage.dialogNoMoney.activeSelf);

        // The pref is changed after the garage opened and the next Buy accepts it, so the check
        // follows the saved count at click time; paying takes 3 - 3 = 0 gold coins, leaves the
        // 5000 coins and hides the gold-coin box.
        PlayerPrefs.SetInt("ExtraCoinsAmount", 3);
        garage.OnBtnBuy();
        Assert.True(garage.dialogBuying.activeSelf);
        garage.PlayerBuyCar();
        Assert.Equal(0, PlayerPrefs.GetInt("ExtraCoinsAmount"));
        Assert.Equal("0", Text(garage.textGoldCoins));
        Assert.Equal("Money: 5000 Coins", Text(garage.textMoney));
        Assert.False(garage.textGoldCoins.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void SelectingAnOwnedCarSavesIt()
    {
        // An owned car is selected with 0 coins, so selecting costs nothing.
        PlayerPrefs.SetInt("CarOpened1", 1);
        GarageController garage = Open(0);
        garage.OnBtnNext();
        garage.OnBtnSelect();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
        Assert.True(garage.textSelected.activeSelf);
        Assert.False(garage.buttonSelect.activeSelf);
    }

    [Fact]
    public void FreeCoinsPayTheWatchedAdAndNothingWithoutAnAdsManager()
    {
        // With AdsManager.Instance set, a free-coins press adds 250 (10 to 260); with it null the
        // press must return without throwing and leave Money at 260.
        GarageController garage = Open(10);
        garage.OnBtnFreeCoins();
        Assert.Equal("Money: 260 Coins", Text(garage.textMoney));

        AdsManager.Instance = null;
        garage.OnBtnFreeCoins();
        Assert.Equal(260, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void PaintSkinsArePreviewedBoughtAppliedAndWornByAStartingCar()
    {
        // 150 coins match skin 1's price, so buying it leaves 0; the panel shows the current car's
        // skinGui sprites.
        GarageController garage = Open(150);
        SkinsGarageController skins = garage.GetComponent<SkinsGarageController>();
        SelectableSkins car = garage.GetCurrentCar().GetComponent<SelectableSkins>();
        skins.OnBtnPanelSkin();
        Assert.True(skins.panelSkins.activeSelf);
        Assert.Same(car.skinGui[2], skins.skinsImage[2].sprite);

        // Skin 0 needs no purchase, so Select shows; picking 1 and then 3 still leaves skin 1
        // previewed and priced, as the next asserts check.
        skins.OnBtnSelectSkin(0);
        Assert.True(skins.buttonSelect.activeSelf);
        skins.OnBtnSelectSkin(1);
        skins.OnBtnSelectSkin(3);
        Assert.Same(car.skins[1], Paint(car.gameObject));
        Assert.True(skins.buttonBuy.activeSelf);
        Assert.Equal("Price: 150 Coins", Text(skins.textPrice));

        skins.OnBtnBuy();
        Assert.True(skins.dialogBuying.activeSelf);
        skins.PlayerBuySkins();
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("SkinsOpened01"));
        Assert.True(skins.buttonSelect.activeSelf);
        skins.OnBtnApply();

        // The level car built after the restart wears the applied skin, whose texture is named
        // Paint1.
        Assert.Equal("Paint1", Paint(RestartedLevelCar()).name);
    }

    [Fact]
    public void FlagsAreBoughtForEveryCarAndWornByAStartingCar()
    {
        // A flag costs 100, so 99 coins give the no-money dialog and one more coin lets the
        // purchase go through.
        GarageController garage = Open(99);
        SkinsFlagGarageController flags = garage.GetComponent<SkinsFlagGarageController>();
        Texture[] textures = garage.GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().skins;
        flags.OnBtnSelectSkin(1);
        flags.OnBtnSelectSkin(3);
        Assert.Same(textures[1], Flag(garage.GetCurrentCar()));
        Assert.Equal("Price: 100 Coins", Text(flags.textPrice));
        flags.OnBtnBuy();
        Assert.True(flags.dialogNoMoney.activeSelf);

        garage.AddMoney(1);
        flags.OnBtnBuy();
        Assert.True(flags.dialogBuying.activeSelf);
        flags.PlayerBuySkinsFlag();
        Assert.Equal(1, PlayerPrefs.GetInt("SkinsFlagOpened1"));
        flags.OnBtnApply();
        // The bought and applied flag appears on the next car too, and Select shows there without
        // another purchase, since its saved key carries no car index.
        garage.OnBtnNext();
        Assert.Same(textures[1], Flag(garage.GetCurrentCar()));
        Assert.True(flags.buttonSelect.activeSelf);

        Assert.Equal("Flag1", Flag(RestartedLevelCar()).name);
    }

    [Fact]
    public void WheelsAreBoughtForEveryCarAndShownOnAStartingCar()
    {
        // Car 2 is cut down to one free wheel set before the garage opens, so later on car 2 wheel
        // set 1 does not exist.
        SelectableWheels oneSet = cars[2].GetComponent<SelectableWheels>();
        oneSet.wheels = oneSet.wheels.Take(1).ToArray();
        oneSet.price = new[] { 0 };
        GarageController garage = Open(200);
        WheelGarageController wheels = garage.GetComponent<WheelGarageController>();
        // Picking set 1 then 2 leaves set 1 shown and priced at 200, exactly the 200 coins, so
        // buying leaves 0.
        wheels.OnBtnSelectWheel(1);
        wheels.OnBtnSelectWheel(2);
        SelectableWheels car = garage.GetCurrentCar().GetComponent<SelectableWheels>();
        Assert.True(car.wheels[1].wheelsSet.All(w => w.activeSelf));
        Assert.DoesNotContain(car.wheels[0].wheelsSet, w => w.activeSelf);
        Assert.Equal("Price: 200 Coins", Text(wheels.textPrice));

        wheels.OnBtnBuy();
        wheels.PlayerBuyWheels();
        Assert.Equal(1, PlayerPrefs.GetInt("WheelsOpened1"));
        wheels.OnBtnApply();
        garage.OnBtnNext();
        Scenes.Frames(1);
        Assert.True(garage.GetCurrentCar().GetComponent<SelectableWheels>().wheels[1].wheelsSet[3].activeSelf);
        Assert.True(wheels.buttonSelect.activeSelf);
        Assert.Equal("Money: 0 Coins", Text(wheels.textMoney));
        // The dialog is closed first so the assert proves that Buy on car 2, with its single free
        // set and 0 coins, opens it again.
        garage.OnBtnNext();
        Scenes.Frames(1);
        wheels.dialogBuying.SetActive(false);
        wheels.OnBtnBuy();
        Assert.True(wheels.dialogBuying.activeSelf);

        // The restarted car is car 0, as nothing saved another selection, and it shows set 1
        // instead of set 0.
        SelectableWheels started = RestartedLevelCar().GetComponent<SelectableWheels>();
        Assert.True(started.wheels[1].wheelsSet[0].activeSelf);
        Assert.False(started.wheels[0].wheelsSet[0].activeSelf);
    }

    [Fact]
    public void OrbitCameraSpinsTiltsWithinLimitsPinchesAndResumesAfterTheDelay()
    {
        // The camera spins on its own: yaw changes over one frame while pitch sits at 10.
        Open(0);
        Transform cam = Object.FindObjectOfType<MouseOrbitImproved>().transform;
        float turn = cam.eulerAngles.y;
        Scenes.Frames(1);
        Assert.NotEqual(turn, cam.eulerAngles.y);
        Assert.Equal(10, cam.eulerAngles.x, 1);

        // A vertical drag of -100 tilts to 80 and one of +200 brings it back to 10; without a
        // lower limit, 200 from 80 would pass 10.
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, -100) });
        Scenes.Frames(1);
        Assert.Equal(80, cam.eulerAngles.x, 1);
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 200) });
        Scenes.Frames(1);
        Assert.Equal(10, cam.eulerAngles.x, 1);

        // Position minus deltaPosition gives the fingers' earlier spots: here 0 and 0, now 100
        // apart, and the camera ends 1.5 from the origin.
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(-50, 0), deltaPosition = new Vector2(-50, 0) },
            new Touch { phase = TouchPhase.Moved, position = new Vector2(50, 0), deltaPosition = new Vector2(50, 0) });
        Scenes.Frames(1);
        // Distance of the camera from the world origin.
        double Gap() { Vector3 p = cam.position; return System.Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z); }
        Assert.Equal(1.5, Gap(), 3);
        // Earlier spots -70 and 70 (140 apart) close to -10 and 10 (20 apart), and the distance
        // falls to 0.5.
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(-10, 0), deltaPosition = new Vector2(60, 0) },
            new Touch { phase = TouchPhase.Moved, position = new Vector2(10, 0), deltaPosition = new Vector2(-60, 0) });
        Scenes.Frames(1);
        Assert.Equal(0.5, Gap(), 3);

        // After the touches the spin stays paused for 45 frames and resumes within 10 more.
        turn = cam.eulerAngles.y;
        Scenes.Frames(45);
        Assert.Equal(turn, cam.eulerAngles.y);
        Scenes.Frames(10);
        Assert.NotEqual(turn, cam.eulerAngles.y);
    }
}
