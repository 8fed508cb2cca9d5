/*
 * Garage panel for choosing and buying wheels on the current car's SelectableWheels. The balance
 * is kept in PlayerPrefs "Money", and a bought wheel is marked by setting "WheelsOpened" plus the
 * wheel index to 1. currentWheelNum remembers the last valid choice so that Refresh can reapply
 * it. OnBtnBuy only opens a confirm or no-money dialog; PlayerBuyWheels deducts and unlocks, then
 * Show redraws the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelGarageController : MonoBehaviour
{
    public GameObject panelWheels;
    /// <summary>
    /// Starts at 0, so calling Refresh before any selection applies wheel 0.
    /// </summary>
    int currentWheelNum;

    [Space(10)]
    [Header("GUI")]
    public GameObject buttonSelect;
    public GameObject buttonBuy;
    public GameObject textMoney;
    public GameObject textPrice;

    public GameObject dialogBuying;
    public GameObject dialogNoMoney;

    string pricePrefix = "Price: ";
    string pricePostfix = " Coins";

    string moneyPrefix = "Money: ";
    string moneyPostfix = " Coins";

    public void Refresh()
    {
        OnBtnSelectWheel(currentWheelNum);
    }

    public void OnBtnSelectWheel(int num)
    {
        // An out-of-range index changes nothing: neither the wheel, currentWheelNum nor the
        // buttons.
        if (GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().wheels.Length > num)
        {
            GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().SetWheel(num);
            currentWheelNum = num;
            Show();
        }
    }

    public void OnBtnPanelWheel()
    {
        panelWheels.SetActive(!panelWheels.activeSelf);
    }

    public void OnBtnApply()
    {
        GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().Apply();
    }

    public void OnBtnBuy()
    {
        // Equality is enough: 300 coins buys a 300-coin wheel.
        if (PlayerPrefs.GetInt("Money", 0) >= GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().GetCurrentPrice())
            dialogBuying.SetActive(true);
        else
            dialogNoMoney.SetActive(true);
    }

    void UpdateTextMoney()
    {
        textMoney.GetComponent<Text>().text = moneyPrefix + PlayerPrefs.GetInt("Money", 0).ToString() + moneyPostfix;
    }

    void UpdateTextPrice()
    {
        textPrice.GetComponent<Text>().text = pricePrefix + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().GetCurrentPrice().ToString() + pricePostfix;
    }

    public void PlayerBuyWheels()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().GetCurrentPrice());
        UpdateTextMoney();

        // The key holds only the wheel index, for example "WheelsOpened2", so it is the same
        // whichever car is current.
        PlayerPrefs.SetInt("WheelsOpened" + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().currentWheels, 1);
        Show();
    }

    public void Show()
    {
        // Wheels priced 0 or flagged 1 show Select; all others show Buy with the price text
        // refreshed.
        if (GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().GetCurrentPrice() == 0 || PlayerPrefs.GetInt("WheelsOpened" + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableWheels>().currentWheels, 0) == 1)
        {
            buttonBuy.SetActive(false);
            textPrice.SetActive(false);
            buttonSelect.SetActive(true);
        }
        else
        {
            buttonBuy.SetActive(true);
            textPrice.SetActive(true);
            buttonSelect.SetActive(false);
            UpdateTextPrice();
        }
    }

}
