/*
 * Garage UI for the flag skins of the car GarageController is showing; it must sit on the same
 * object as GarageController. Choosing a skin previews it on the car and calls Show. Show hides
 * the buy controls if the skin is free or already bought, and otherwise shows its price. The buy
 * button opens a confirm or no-money dialog. PlayerBuySkinsFlag then deducts Money and saves
 * ownership under SkinsFlagOpened plus the skin index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Windows;

public class SkinsFlagGarageController : MonoBehaviour {
    /// <summary>
    /// The last previewed index. Refresh applies it again when the shown car changes, so the new
    /// car previews the same flag.
    /// </summary>
    private int currentSkinsFlagNum;
    
    public GameObject panelSkins;

    [Space(10)]
    [Header("GUI")]
    public GameObject buttonSelect;
    public GameObject buttonBuy;
    public GameObject textMoney;
    public GameObject textPrice;
    public GameObject dialogBuying;
    public GameObject dialogNoMoney;
    private string pricePrefix = "Price: ", pricePostfix = " Coins";
    private string moneyPrefix = "Money: ", moneyPostfix = " Coins";

    public void Refresh()
    {
        OnBtnSelectSkin(currentSkinsFlagNum);
    }

    public void OnBtnSelectSkin(int num)
    {
        // An index beyond the current car's skin count is ignored, which leaves the previous
        // preview and UI in place.
        if (GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().skins.Length > num)
        {
            GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().SetSkin(num);
            currentSkinsFlagNum = num;
            Show();
        }
    }

    public void OnBtnPanelSkin()
    {
        panelSkins.SetActive(!panelSkins.activeSelf);
    }

    public void OnBtnApply()
    {
        // Saves the previewed skin under that car's parameterName key.
        GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().Apply();
    }

    public void OnBtnBuy()
    {
        // Compares Money with the price of the previewed skin.
        if (PlayerPrefs.GetInt("Money", 0) >= GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().GetCurrentPrice())
        {
            dialogBuying.SetActive(true);
        } else
        {
            dialogNoMoney.SetActive(true);
        }
    }

    private void UpdateTextMoney()
    {
        textMoney.GetComponent<Text>().text = moneyPrefix + PlayerPrefs.GetInt("Money", 0).ToString() + moneyPostfix;
    }

    private void UpdateTextPrice()
    {
        textPrice.GetComponent<Text>().text = pricePrefix + GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().GetCurrentPrice().ToString() + pricePostfix;
    }

    public void PlayerBuySkinsFlag()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) - GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().GetCurrentPrice());
        UpdateTextMoney();
        // Ownership keys use only the skin index, not the car, so a bought flag index counts as
        // owned on every car.
        PlayerPrefs.SetInt("SkinsFlagOpened" + GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().currentSkin, 1);
        Show();
    }

    public void Show()
    {
        // A price of 0 counts as owned. GetCurrentPrice also clamps the car's current skin index.
        if (GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().GetCurrentPrice() == 0 ||
            PlayerPrefs.GetInt("SkinsFlagOpened" + GetComponent<GarageController>().GetCurrentCar().GetComponentInChildren<SelectableSkinsFlag>().currentSkin, 0) == 1)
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
