using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: builds the scenes, then plays one short run as a player would and prints
/// what the screen shows after each move.
/// </summary>
public static class Program
{
    static Transform ui;

    static IEnumerable<string> Visible(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf)
                continue;
            Text text = child.GetComponent<Text>();
            Button button = child.GetComponent<Button>();
            if (text)
                yield return child.name + " \"" + text.text + "\"";
            else if (button)
                yield return child.name + (button.interactable ? " open" : " locked");
            else if (child.childCount == 0)
                yield return parent.name + "/" + child.name;
            foreach (string shown in Visible(child))
                yield return shown;
        }
    }

    static void Show(string move)
    {
        Scenes.Frames(3);
        Console.WriteLine("> " + move);
        Console.WriteLine("  " + string.Join(", ", Visible(ui)));
    }

    public static void Main()
    {
        GameObject[] cars = Scenes.Cars();
        Host.NewScene();

        GarageController garage = Scenes.Garage(cars);
        ui = garage.textMoney.transform.root;
        Show("garage opens");
        garage.OnBtnFreeCoins();
        garage.OnBtnFreeCoins();
        Show("free coins twice (rewarded ads watched to the end)");
        garage.OnBtnNext();
        Show("next car");
        garage.OnBtnBuy();
        Show("buy");
        garage.dialogBuying.SetActive(false);
        garage.PlayerBuyCar();
        Show("yes");
        garage.OnBtnPrev();
        Show("previous car");
        garage.OnBtnSelect();
        Show("select");

        WheelGarageController wheels = garage.GetComponent<WheelGarageController>();
        wheels.OnBtnPanelWheel();
        wheels.OnBtnSelectWheel(1);
        Show("wheels panel, wheel set 1");
        wheels.OnBtnBuy();
        wheels.dialogBuying.SetActive(false);
        wheels.PlayerBuyWheels();
        wheels.OnBtnApply();
        wheels.OnBtnPanelWheel();
        Show("buy, yes, apply, close panel");

        SkinsFlagGarageController flags = garage.GetComponent<SkinsFlagGarageController>();
        flags.OnBtnPanelSkin();
        flags.OnBtnSelectSkin(2);
        Show("flags panel, flag 2");
        flags.OnBtnBuy();
        flags.dialogBuying.SetActive(false);
        flags.PlayerBuySkinsFlag();
        flags.OnBtnApply();
        flags.OnBtnPanelSkin();
        Show("buy, yes, apply, close panel");

        Host.NewScene();
        Scenes.Level level = Scenes.LevelScene(cars, 1);
        ui = level.spawner.gameOver.transform.root;
        Show("level 1 starts");
        GameObject car = level.spawner.cam.target.gameObject;
        Console.WriteLine("  car: " + car.name + " with wheel set " + PlayerPrefs.GetInt("Wheels") + " on show: "
            + car.GetComponent<SelectableWheels>().wheels[1].wheelsSet[0].activeSelf + ", flag: "
            + car.GetComponentInChildren<SelectableSkinsFlag>().mat.GetTexture("_MainTex").name);
        level.tutorial.ButtonPressed("Gas");
        Scenes.Frames(10);
        Show("gas, a second passes");
        foreach (GameObject coin in level.coins.Take(12))
            Scenes.Enter(car, coin);
        Show("12 coins passed");
        Scenes.Enter(car, level.goldCoin);
        Scenes.Enter(car, level.tutorialTrigger);
        Show("gold coin and tutorial trigger passed");
        level.tutorial.ButtonPressed("NOS");
        Show("NOS held");
        level.tutorial.ButtonPressed("Gas");
        Scenes.Frames(10);
        Show("gas with NOS, a second passes");
        Scenes.Enter(car, level.finish);
        Console.WriteLine("> finish passed: last unlocked level " + PlayerPrefs.GetInt("LastUnlockedLevel"));

        Host.NewScene();
        ui = Scenes.Menu().transform.root;
        Show("level select");

        Host.NewScene();
        level = Scenes.LevelScene(cars, 2);
        ui = level.spawner.gameOver.transform.root;
        Show("level 2 starts");
        Scenes.Enter(level.spawner.cam.target.gameObject, level.fallZone);
        Show("the car falls");
        Console.WriteLine("  time scale " + Time.timeScale + ", music: " + level.spawner.musicPlayer.clip.name);

        Host.NewScene();
        ui = Scenes.Garage(cars).textMoney.transform.root;
        Show("back in the garage");
        Console.WriteLine("  time scale " + Time.timeScale);
    }
}
