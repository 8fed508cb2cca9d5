/*
 * Garage panel for choosing and buying skins on the SelectableSkins component of the car that
 * GarageController on the same object reports as current. The coin balance is kept in PlayerPrefs
 * "Money", and a bought skin is marked by setting "SkinsOpened" + car number + skin index to 1.
 * OnBtnBuy only opens a confirm or no-money dialog; PlayerBuySkins does the deduction and unlock,
 * and Show then redraws the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsGarageController : MonoBehaviour
{
    public GameObject panelSkins;
    public Image[] skinsImage;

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

    /// <summary>
    /// If the current car has no SelectableSkins, this returns before doing anything. An index at
    /// or past the skin count leaves the skin as it is, but Show still redraws the buttons.
    /// </summary>
    public void OnBtnSelectSkin(int num)
    {
        if (GetComponent<GarageController>().GetCurrentCar())
        {
            if (!GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>())
                return;
        }

        if (GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().skins.Length > num)
        {
            GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().SetSkin(num);
        }

        Show();
    }

    public void OnBtnPanelSkin()
    {
        panelSkins.SetActive(!panelSkins.activeSelf);
    }

    public void OnBtnApply()
    {
        GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().Apply();
    }

    public void RefreshGui()
    {
        if (!GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>())
            return;

        // Fills one image slot per index, so the number of images decides how many skin thumbnails
        // are requested.
        for (int i = 0; i < skinsImage.Length; i++)
        {
            skinsImage[i].sprite = GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().GetSkinGui(i);
        }
    }

    public void OnBtnBuy()
    {
        // Equality is enough: with 500 coins and a price of 500, the buying dialog opens.
        if (PlayerPrefs.GetInt("Money", 0) >= GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().GetCurrentPrice())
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
        textPrice.GetComponent<Text>().text = pricePrefix + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().GetCurrentPrice().ToString() + pricePostfix;
    }

    public void PlayerBuySkins()
    {
        // The balance is checked only in OnBtnBuy, so this subtraction relies on that check having
        // passed.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().GetCurrentPrice());
        UpdateTextMoney();

        // For example, car 2 with skin 1 writes the key "SkinsOpened21".
        PlayerPrefs.SetInt("SkinsOpened" + GetComponent<GarageController>().GetCurrentCarNum().ToString() + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().currentSkin, 1);
        Show();
    }

    public void Show()
    {
        // A skin counts as owned when its price is 0 or its SkinsOpened key is 1. Owned skins show
        // Select; all others show Buy and the price.
        if (GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().GetCurrentPrice() == 0 || PlayerPrefs.GetInt("SkinsOpened" + GetComponent<GarageController>().GetCurrentCarNum().ToString() + GetComponent<GarageController>().GetCurrentCar().GetComponent<SelectableSkins>().currentSkin, 0) == 1)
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
