/*
 * Runs the garage screen. It spawns one hidden instance of each car prefab at the spawn point and
 * lets the player cycle through them. For the shown car it offers buy or select controls,
 * depending on price and saved ownership. Car index 5 is paid for in ExtraCoinsAmount gold coins;
 * every other car is paid for in Money. Ownership is saved per index under CarOpened keys, and the
 * chosen car under SelectedCar. The buy button only opens a confirm or no-money dialog, and
 * PlayerBuyCar makes the actual deduction. ShowCar also refreshes the wheel and skin garage
 * components on this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Windows;
using UnityEngine.Analytics;

public class GarageController : MonoBehaviour
{

    [Space(10)]
    [Header("Cars")]
    public GameObject[] carPrefabs;
    /// <summary>
    /// Matches carPrefabs by index. A price of 0 makes the car count as owned without buying it.
    /// </summary>
    public int[] carPrices;
    public Transform spawnPoint;

    [Space(10)]
    [Header("GUI")]
    public GameObject buttonSelect;
    public GameObject buttonBuy;
    public GameObject textMoney;
    public GameObject textGoldCoins;
    public GameObject textPrice;
    public GameObject textSelected;
    public GameObject dialogBuying;
    public GameObject dialogNoMoney;

    public GameObject goldCoinsPrice;

    /// <summary>
    /// Holds the spawned instances in the same order as carPrefabs, so one index lines up cars,
    /// carPrices and the CarOpened keys.
    /// </summary>
    public List<GameObject> cars = new List<GameObject>();
    /// <summary>
    /// curCarIndex is the car being shown. selCarIndex is the saved choice, which can differ from
    /// it while the player is browsing.
    /// </summary>
    private int curCarIndex;
    private int selCarIndex;

    private string pricePrefix = "Price: ", pricePostfix = " Coins";
    private string moneyPrefix = "Money: ", moneyPostfix = " Coins";

    // Use this for initialization
    void Start()
    {
        GameObject go = null;
        foreach (GameObject prefab in carPrefabs)
        {
            go = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);
            go.SetActive(false);
            cars.Add(go);
        }
        // Browsing starts on the saved car, so SelectedCar must be a valid index into cars.
        selCarIndex = PlayerPrefs.GetInt("SelectedCar", 0);
        curCarIndex = selCarIndex;
        ShowCar();
        UpdateTextMoney();
    }

    public GameObject GetCurrentCar()
    {
        return cars[curCarIndex];
    }

    public int GetCurrentCarNum()
    {
        return curCarIndex;
    }

    public void OnBtnNext()
    {
        // Hides the outgoing car before moving on. The index wraps around: with 6 cars, index 5
        // goes to 0.
        cars[curCarIndex].SetActive(false);
        curCarIndex++;
        if (curCarIndex == cars.Count) curCarIndex = 0;
        ShowCar();
    }

    public void OnBtnPrev()
    {
        cars[curCarIndex].SetActive(false);
        curCarIndex--;
        // Wraps backwards: with 6 cars, index 0 goes to 5.
        if (curCarIndex == -1) curCarIndex = cars.Count - 1;
        ShowCar();
    }

    /// <summary>
    /// Is reached only for owned cars, because ShowCar hides the select button otherwise. The
    /// choice is saved right away.
    /// </summary>
    public void OnBtnSelect()
    {
        selCarIndex = curCarIndex;
        PlayerPrefs.SetInt("SelectedCar", selCarIndex);
        buttonSelect.SetActive(false);
        textSelected.SetActive(true);
        Analytics.CustomEvent("Player Select Car " + curCarIndex);
    }

    public void OnBtnBuy()
    {
        // Car 5 is checked against gold coins instead of Money.
        if(curCarIndex == 5)
        {
            if (PlayerPrefs.GetInt("ExtraCoinsAmount", 0) >= carPrices[curCarIndex])
            {
                dialogBuying.SetActive(true);
            }
            else
            {
                dialogNoMoney.SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Money", 0) >= carPrices[curCarIndex])
            {
                dialogBuying.SetActive(true);
            }
            else
            {
                dialogNoMoney.SetActive(true);
            }
        }
    }

    private void ShowCar()
    {
        cars[curCarIndex].SetActive(true);
        GetComponent<WheelGarageController>().Refresh();
        GetComponent<SkinsFlagGarageController>().Refresh();
        GetComponent<SkinsGarageController>().RefreshGui();

        // The gold coin counter is shown or hidden only by whether car 5 is owned, whichever car
        // is on screen.
        if(PlayerPrefs.GetInt("CarOpened5", 0) == 0)
        {
            textGoldCoins.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            textGoldCoins.transform.parent.gameObject.SetActive(false);
        }


        // If the car is owned, the purchase UI is hidden and either the Selected text or the
        // select button is shown. Otherwise the buy button and the price label for the matching
        // currency are shown.
        if (carPrices[curCarIndex] == 0 || PlayerPrefs.GetInt("CarOpened" + curCarIndex, 0) == 1)
        {
            buttonBuy.SetActive(false);
            textPrice.SetActive(false);
            goldCoinsPrice.SetActive(false);
            if (selCarIndex == curCarIndex)
            {
                buttonSelect.SetActive(false);
                textSelected.SetActive(true);
            }
            else
            {
                buttonSelect.SetActive(true);
                textSelected.SetActive(false);
            }
        }
        else
        {
            buttonBuy.SetActive(true);
            if(curCarIndex == 5)
            {
                goldCoinsPrice.SetActive(true);
                textPrice.SetActive(false);
            } else
            {
                goldCoinsPrice.SetActive(false);
                textPrice.SetActive(true);
            }
            UpdateTextPrice();
            buttonSelect.SetActive(false);
            textSelected.SetActive(false);
        }
    }

    /// <summary>
    /// Car 5 subtracts its price from ExtraCoinsAmount and other cars from Money. Any purchase also
    /// saves the car as selected.
    /// </summary>
    public void PlayerBuyCar()
    {
        if(curCarIndex == 5)
        {
            PlayerPrefs.SetInt("ExtraCoinsAmount", PlayerPrefs.GetInt("ExtraCoinsAmount", 0) - carPrices[curCarIndex]);
            UpdateTextMoney();
        } else
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - carPrices[curCarIndex]);
            UpdateTextMoney();
        }
        // Ownership and selection are saved before ShowCar, so the refreshed UI shows the new car
        // as Selected.
        PlayerPrefs.SetInt("CarOpened" + curCarIndex, 1);
        selCarIndex = curCarIndex;
        PlayerPrefs.SetInt("SelectedCar", selCarIndex);
        ShowCar();
        Analytics.CustomEvent("Player Buy Car " + curCarIndex);
    }

    public void OnBtnFreeCoins()
    {
        // Does nothing when there is no AdsManager instance.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAdsReward();
        }
    }

    /// <summary>
    /// Adds the given amount to the saved Money and refreshes both currency labels.
    /// </summary>
    public void AddMoney(int money)
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + money);
        UpdateTextMoney();
    }

    private void UpdateTextMoney()
    {
        textMoney.GetComponent<Text>().text = moneyPrefix + PlayerPrefs.GetInt("Money", 0).ToString() + moneyPostfix;
        textGoldCoins.GetComponent<Text>().text = PlayerPrefs.GetInt("ExtraCoinsAmount",0).ToString();
    }

    private void UpdateTextPrice()
    {
        textPrice.GetComponent<Text>().text = pricePrefix + carPrices[curCarIndex].ToString() + pricePostfix;
    }

    /// <summary>
    /// Unpauses time when the garage is entered, because Falling sets timeScale to 0 on game over.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 1;
    }

}
