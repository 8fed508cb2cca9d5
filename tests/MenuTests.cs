/*
 * Tests for the menu scene: level select drawn from the saved unlocks, stars and gold coins,
 * settings that mirror and save mute and quality, and ResetPrefs wiping saved progress. Arrays are
 * zero-based, so level n sits at index n - 1.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void LevelSelectOpensTheUnlockedLevelsWithTheirStarsAndGoldCoin()
    {
        // Level 3 is the last unlocked, so button 2 is open with its first child hidden and button
        // 3 is locked with it shown, while level 4's stars stay hidden; 7 stars still show the
        // third star, and 1 shows only the first.
        PlayerPrefs.SetInt("LastUnlockedLevel", 3);
        PlayerPrefs.SetInt("CoinStars1", 7);
        PlayerPrefs.SetInt("CoinStars2", 1);
        PlayerPrefs.SetInt("GoldCoin2", 1);
        LevelsLock levels = Scenes.Menu();
        Scenes.Frames(1);
        Assert.True(levels.buttons[2].interactable);
        Assert.False(levels.buttons[2].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(levels.buttons[3].interactable);
        Assert.True(levels.buttons[3].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(levels.coinStars[3].activeSelf);
        Assert.True(levels.coinStars[0].transform.GetChild(2).gameObject.activeSelf);
        Assert.True(levels.coinStars[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(levels.coinStars[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(levels.goldCoin[1].activeSelf);
        Assert.False(levels.goldCoin[0].activeSelf);

        // With nothing saved, only level 1 is open.
        PlayerPrefs.DeleteAll();
        Host.NewScene();
        levels = Scenes.Menu();
        Scenes.Frames(1);
        Assert.True(levels.buttons[0].interactable);
        Assert.False(levels.buttons[1].interactable);
    }

    [Fact]
    public void SettingsShowAndApplyTheSavedMuteAndQuality()
    {
        // Saved mute 3 shows the toggle on and saved quality 2 the dropdown at 2; turning the
        // toggle off saves 0 and plays the music unmuted.
        PlayerPrefs.SetInt("Mute", 3);
        PlayerPrefs.SetInt("Quality", 2);
        Scenes.Menu();
        Scenes.Frames(1);
        Settings settings = Object.FindObjectOfType<Settings>();
        AudioSource music = Object.FindObjectOfType<AudioSource>();
        Assert.True(settings.mute.isOn);
        Assert.Equal(2, settings.qualityDrop.value);

        settings.Set_Mute();
        Assert.False(music.isPlaying);
        settings.mute.isOn = false;
        settings.Set_Mute();
        Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
        Assert.True(!music.mute && music.isPlaying);

        settings.qualityDrop.value = 1;
        settings.SetQualityLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ResetPrefsWipesAllSavedProgress()
    {
        PlayerPrefs.SetInt("Money", 500);
        PlayerPrefs.SetInt("LastUnlockedLevel", 4);
        // One frame after ResetPrefs is added both keys are gone, so the reads fall back to their
        // defaults.
        new GameObject("Reset").AddComponent<ResetPrefs>();
        Scenes.Frames(1);
        Assert.Equal(-1, PlayerPrefs.GetInt("Money", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("LastUnlockedLevel", 1));
    }
}
