/*
 * Builds the level select screen from saved progress. Every button is first locked, with its lock
 * overlay shown and its markers hidden. Then the buttons from 0 up to LastUnlockedLevel minus one
 * are unlocked and decorated with saved stars and gold coins. Button i stands for level i+1, which
 * matches the CoinStars and GoldCoin keys written by LevelUnlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsLock : MonoBehaviour {

    public Button[] buttons;

    // Coin stars button
    public GameObject[] coinStars;

    /// <summary>
    /// Gold coin markers, one per level; index i is level i+1.
    /// </summary>
    public GameObject[] goldCoin;

    // Use this for initialization
    void Start () {
        // Defaults to 1, so on a fresh save only the first level is open.
        int lastUnlocked = PlayerPrefs.GetInt("LastUnlockedLevel", 1);
        // Lock all levels
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
            // Child 0 of each button is used as its lock overlay.
            buttons[i].transform.GetChild(0).gameObject.SetActive(true);
            // These length checks let goldCoin and coinStars be shorter than buttons while
            // locking. The unlock loop below indexes them without checks, so they need at least
            // lastUnlocked entries.
            if(goldCoin.Length > i)
            {
                goldCoin[i].SetActive(false);
            }
            if(coinStars.Length > i)
            {
                coinStars[i].SetActive(false);
            }
        }
        // After lock all levels then unlock levels from 1 to lastUnlocked
        lastUnlocked = Mathf.Clamp(lastUnlocked, 0, 12);
        // After the clamp, a saved value of 15 unlocks buttons 0 to 11, so buttons needs at least
        // that many entries.
        for (int i = 0; i < lastUnlocked; i++)
        {
           
            buttons[i].interactable = true;
            buttons[i].transform.GetChild(0).gameObject.SetActive(false);
            coinStars[i].SetActive(true);
            if(PlayerPrefs.GetInt("GoldCoin" + (i + 1), 0) == 1)
            {
                goldCoin[i].SetActive(true);
            } else
            {
                goldCoin[i].SetActive(false);
            }

            // Reads the stars for level i+1. The value is clamped to 0..3, so an out-of-range save
            // still matches one of the cases.
            int takedStars = PlayerPrefs.GetInt("CoinStars" + (i + 1), 0);
            // The three children of a star group light up cumulatively: 2 stars shows children 0
            // and 1 and hides child 2.
            switch (Mathf.Clamp(takedStars, 0, 3))
            {
                    case 0:
                        coinStars[i].transform.GetChild(0).gameObject.SetActive(false);
                        coinStars[i].transform.GetChild(1).gameObject.SetActive(false);
                        coinStars[i].transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case 1:
                        coinStars[i].transform.GetChild(0).gameObject.SetActive(true);
                        coinStars[i].transform.GetChild(1).gameObject.SetActive(false);
                        coinStars[i].transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case 2:
                        coinStars[i].transform.GetChild(0).gameObject.SetActive(true);
                        coinStars[i].transform.GetChild(1).gameObject.SetActive(true);
                        coinStars[i].transform.GetChild(2).gameObject.SetActive(false);
                        break;
                    case 3:
                        coinStars[i].transform.GetChild(0).gameObject.SetActive(true);
                        coinStars[i].transform.GetChild(1).gameObject.SetActive(true);
                        coinStars[i].transform.GetChild(2).gameObject.SetActive(true);
                        break;
                }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
