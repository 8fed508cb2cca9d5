using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded ads. An ad watched to the end pays rewardCoins into the garage.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    public int rewardCoins = 100;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdsReward()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            FindObjectOfType<GarageController>().AddMoney(rewardCoins);
        }
    }
}
