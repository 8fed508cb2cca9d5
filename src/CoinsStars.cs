/*
 * Counts the coins picked up during a level, shows the count on screen, and turns on up to three
 * star objects as coin thresholds are reached, keeping the highest star reached in takedStars. A
 * separate gold coin can be taken once per level; it adds one to the saved ExtraCoinsAmount and
 * sends an analytics event. LevelUnlock reads takedStars and extraCoinCollected when the level is
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class CoinsStars : MonoBehaviour {
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	
	public int coinsForStar1;
	public int coinsForStar2;
	public int coinsForStar3;

	public int takedStars;
	
	public Text coinsAmountTxt;

	public int coinsCollectedAmount;
	public bool extraCoinCollected;


	public void CoinsCollected(bool extraCoin)
	{
        // If a second gold coin is picked up in the same level, it falls through to the else
        // branch and counts as a normal coin.
        if (extraCoin && !extraCoinCollected)
        {
			extraCoinCollected = true;
			PlayerPrefs.SetInt("ExtraCoinsAmount", PlayerPrefs.GetInt("ExtraCoinsAmount", 0) + 1);
            Analytics.CustomEvent("Gold Coins Collected " + PlayerPrefs.GetInt("ExtraCoinsAmount", 0));
        }
        else
        {
			coinsCollectedAmount++;
			coinsAmountTxt.text = coinsCollectedAmount.ToString();

			// The checks run from the highest star down, so a star already earned is never
			// lowered. With thresholds 5/10/15 and 12 coins, the star 3 check fails, star 2 sets
			// takedStars to 2, and the star 1 check leaves it at 2.
			if (coinsCollectedAmount >= coinsForStar3)
	                {
				Star3.SetActive(true);
				takedStars = 3;
			}
			if (coinsCollectedAmount >= coinsForStar2)
	                {
				Star2.SetActive(true);
				if(takedStars != 3) takedStars = 2;
			}
			if (coinsCollectedAmount >= coinsForStar1)
	                {
				Star1.SetActive(true);
				if (takedStars != 3 && takedStars != 2) takedStars = 1;
			}
        }

    }


	// Update is called once per frame
	void Update () {
	
	}
}
