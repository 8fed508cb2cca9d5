/*
 * When an object tagged Player, or one whose root is tagged Player, enters this trigger, saves the
 * level's progress. It unlocks the next level, flags that the level select should be shown, keeps
 * the best star count, and records the gold coin if it was taken. The keys use 1-based level
 * numbers.
 */
using UnityEngine;

public class LevelUnlock : MonoBehaviour {

    public int currentLevelNum;

    // Current tag
    public string tag = "Player";

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.CompareTag(tag) || other.gameObject.CompareTag(tag))
        {
            int lastUnlocked = PlayerPrefs.GetInt("LastUnlockedLevel", 1);
            // Only ever raises LastUnlockedLevel, so finishing level 3 sets it to at least 4 and
            // replaying a level never locks later ones again.
            if (lastUnlocked < currentLevelNum + 1)
            {
                PlayerPrefs.SetInt("LastUnlockedLevel", currentLevelNum + 1);
            }
            PlayerPrefs.SetInt("ShowLevelSelect", 1);

            int coinStars = FindObjectOfType<CoinsStars>().takedStars;
            int savedLevelStars = PlayerPrefs.GetInt("CoinStars" + currentLevelNum, 0);
            // Keeps the best result, so a worse replay does not overwrite the saved stars.
            if (coinStars > savedLevelStars)
            {
                PlayerPrefs.SetInt("CoinStars" + currentLevelNum, coinStars);
            }
            if (FindObjectOfType<CoinsStars>().extraCoinCollected)
            {
                PlayerPrefs.SetInt("GoldCoin" + currentLevelNum, 1);
            }
        }
    }
}
