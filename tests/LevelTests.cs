/*
 * Tests for a level scene: the spawned car and what it is wired to, coin triggers and stars, saved
 * progress at the finish, falling into game over, the lap timer, the tutorial's phases and saved
 * mute. Play builds the level, runs a frame and keeps the level and the camera's target car in
 * fields; Collect and Scenes.Enter then drive that car into triggers.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    Scenes.Level level;
    GameObject car;

    /// <summary>
    /// Collect and the tests read level and car from these fields, so Play must run first.
    /// </summary>
    Scenes.Level Play(int levelNum)
    {
        level = Scenes.LevelScene(cars, levelNum);
        Scenes.Frames(1);
        car = level.spawner.cam.target.gameObject;
        return level;
    }

    /// <summary>
    /// Enters the first coins coins in list order, then the gold coin if asked; Take yields fewer
    /// when the level has fewer coins.
    /// </summary>
    void Collect(int coins, bool gold)
    {
        foreach (GameObject coin in level.coins.Take(coins))
            Scenes.Enter(car, coin);
        if (gold)
            Scenes.Enter(car, level.goldCoin);
    }

    [Fact]
    public void TheSelectedCarIsSpawnedAndHandedOn()
    {
        // Car 3 is spawned as a clone of its prefab at height 1 with the camera at the same
        // height, handed to the buttons and given the level's music player and game-over screen;
        // exactly one car controller exists.
        PlayerPrefs.SetInt("SelectedCar", 3);
        Play(1);
        Assert.Equal("Car3(Clone)", car.name);
        Assert.Equal(1, car.transform.position.y);
        Assert.Equal(1, level.spawner.cam.transform.position.y);
        Assert.Same(car.transform, level.spawner.buttons.car);
        Assert.Same(level.spawner.musicPlayer, car.GetComponent<Falling>().musicPlayer);
        Assert.Same(level.spawner.gameOver, car.GetComponent<Falling>().gameOver);
        Assert.Single(Object.FindObjectsOfType<RCC_CarControllerV3>());
    }

    [Fact]
    public void TriggerPassesEnterStayAndExitToItsListeners()
    {
        Play(1);
        ColliderEventTrigger trigger = level.coins[0].GetComponent<ColliderEventTrigger>();
        List<string> heard = new List<string>();
        trigger.onStay.AddListener(c => heard.Add("stay " + c.name));
        trigger.onExit.AddListener(c => heard.Add("exit " + c.name));
        Scenes.Enter(car, level.coins[0]);
        level.coins[0].SendMessage("OnTriggerStay", car.GetComponent<Collider>());
        level.coins[0].SendMessage("OnTriggerExit", car.GetComponent<Collider>());
        Assert.Equal("1", level.coinsStars.coinsAmountTxt.text);
        Assert.False(level.coins[0].activeSelf);
        Assert.Equal(new[] { "stay Car0(Clone)", "exit Car0(Clone)" }, heard);
    }

    [Fact]
    public void CoinsGiveStarsAtTheirThresholdsAndTheGoldCoinCountsOnce()
    {
        // Twelve coins give two stars but not three; the first gold pickup adds 1 to
        // ExtraCoinsAmount and leaves the coin text at 12.
        Play(1);
        Collect(12, true);
        Assert.Equal("12", level.coinsStars.coinsAmountTxt.text);
        Assert.True(level.coinsStars.Star1.activeSelf && level.coinsStars.Star2.activeSelf);
        Assert.False(level.coinsStars.Star3.activeSelf);
        Assert.Equal(2, level.coinsStars.takedStars);
        Assert.Equal(1, PlayerPrefs.GetInt("ExtraCoinsAmount"));

        // A second entry into the gold coin raises the text to 13 but not the saved gold count;
        // entering the first 15 coins then gives the third star.
        Scenes.Enter(car, level.goldCoin);
        Assert.Equal("13", level.coinsStars.coinsAmountTxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("ExtraCoinsAmount"));
        Collect(15, false);
        Assert.True(level.coinsStars.Star3.activeSelf);
        Assert.Equal(3, level.coinsStars.takedStars);
    }

    [Fact]
    public void FinishUnlocksTheNextLevelAndSavesStarsAndTheGoldCoin()
    {
        // Finishing level 1 with 2 stars and the gold coin unlocks level 2, asks for level select,
        // and saves the stars and gold coin under the level's number.
        Play(1);
        Collect(12, true);
        Scenes.Enter(car, level.finish);
        Assert.Equal(2, PlayerPrefs.GetInt("LastUnlockedLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowLevelSelect"));
        Assert.Equal(2, PlayerPrefs.GetInt("CoinStars1"));
        Assert.Equal(1, PlayerPrefs.GetInt("GoldCoin1"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelWithFewerStarsLowersNothing()
    {
        // Five coins on a replay with 3 saved stars and level 5 unlocked must keep both saved
        // values, and without the gold coin GoldCoin1 stays 0.
        PlayerPrefs.SetInt("LastUnlockedLevel", 5);
        PlayerPrefs.SetInt("CoinStars1", 3);
        Play(1);
        Collect(5, false);
        Scenes.Enter(car, level.finish);
        Assert.Equal(5, PlayerPrefs.GetInt("LastUnlockedLevel"));
        Assert.Equal(3, PlayerPrefs.GetInt("CoinStars1"));
        Assert.Equal(0, PlayerPrefs.GetInt("GoldCoin1"));
    }

    [Fact]
    public void FallingEndsTheRunUntilTheGarageStartsTimeAgain()
    {
        // Falling stops time; of the UI root's children only GameOver stays active, and the car's
        // and music's sounds stop while the music player plays the falling clip.
        Play(1);
        Scenes.Enter(car, level.fallZone);
        Assert.Equal(0, Time.timeScale);
        Transform ui = level.spawner.gameOver.transform.root;
        Assert.Equal(new[] { "GameOver" }, ui.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.False(car.transform.GetChild(car.transform.childCount - 1).GetComponent<AudioSource>().isPlaying);
        Assert.False(level.spawner.musicPlayer.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        Assert.Same(car.GetComponent<Falling>().audio, level.spawner.musicPlayer.clip);
        Assert.True(level.spawner.musicPlayer.isPlaying);

        // Opening the garage must restore timeScale, as nothing else resets it after the
        // constructor.
        Host.NewScene();
        Scenes.Garage(cars);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LapTimerShowsTheTimeSinceItStarted()
    {
        // No Play here, so no frame runs first; the two frame lengths add up to 61.25 seconds,
        // shown as minutes, seconds and milliseconds.
        Scenes.Level level = Scenes.LevelScene(cars, 1);
        Host.Frame(30.5f);
        Host.Frame(30.75f);
        Assert.Equal("01:01:250", level.timer.timer.text);
    }

    [Fact]
    public void TutorialTeachesGasThenNosAndIgnoresTriggersAfterTheEnd()
    {
        // Gas must be held past 5 frames, and by 11 the gas hints are gone; the trigger starts the
        // NOS phase.
        Tutorial tutorial = Play(1).tutorial;
        Assert.True(tutorial.dialogGas.activeSelf && tutorial.buttonGas.GetComponent<Animator>().enabled);
        tutorial.ButtonPressed("Gas");
        Scenes.Frames(5);
        Assert.True(tutorial.dialogGas.activeSelf);
        Scenes.Frames(6);
        Assert.False(tutorial.dialogGas.activeSelf || tutorial.backGas.activeSelf);

        Scenes.Enter(car, level.tutorialTrigger);
        Assert.True(tutorial.dialogNos.activeSelf && tutorial.buttonNos.GetComponent<Animator>().enabled);
        tutorial.ButtonPressed("NOS");
        Assert.True(tutorial.dialogBoost.activeSelf);
        Assert.False(tutorial.dialogNos.activeSelf);
        // With NOS released, 11 frames of gas return from the boost hint to the NOS hint.
        tutorial.ButtonUnpressed("NOS");
        tutorial.ButtonPressed("Gas");
        Scenes.Frames(11);
        Assert.True(tutorial.dialogNos.activeSelf);
        Assert.False(tutorial.dialogBoost.activeSelf);

        // Holding both for 11 frames ends the tutorial at phase -1, after which the trigger
        // reopens nothing.
        tutorial.ButtonPressed("NOS");
        tutorial.ButtonPressed("Gas");
        Scenes.Frames(11);
        Assert.Equal(-1, tutorial.currentPhase);
        Assert.False(tutorial.backNos.activeSelf || tutorial.dialogNos.activeSelf || tutorial.dialogBoost.activeSelf);
        Scenes.Enter(car, level.tutorialTrigger);
        Assert.False(tutorial.dialogNos.activeSelf);
    }

    [Fact]
    public void SavedMuteSilencesEverySourceAndTheCarsAFrameLater()
    {
        // A Mute value of 3 counts as muted, for every source and the car's sound.
        PlayerPrefs.SetInt("Mute", 3);
        Play(1);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
        Assert.True(car.GetComponentInChildren<AudioSource>().mute);

        Mute mute = Object.FindObjectOfType<Mute>();
        // While the pref still holds 3, Unmuting leaves the car muted; after the pref is cleared,
        // Muting stops the car's sound and Unmuting plays every source unmuted.
        mute.Unmuting();
        Assert.True(car.GetComponentInChildren<AudioSource>().mute);
        PlayerPrefs.SetInt("Mute", 0);
        mute.Muting();
        Assert.False(car.GetComponentInChildren<AudioSource>().isPlaying);
        mute.Unmuting();
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(!s.mute && s.isPlaying));
    }
}
