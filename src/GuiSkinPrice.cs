/*
 * Shows the selected skin's price: Awake finds the child Text and Image, loads the bars and coins
 * sprites and subscribes ApplySkinPrice to SkinSelection.SelectedChanged, and OnEnable applies the
 * current selection. The subscription lasts from Awake to OnDestroy, so the price also updates
 * while the object is disabled. Each update reads price, affordability and currency from the Store
 * by the skin's MarketId.
 */
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

public class GuiSkinPrice : MonoBehaviour
{
    private Text price;

    private Image currency;

    private Sprite hard;

    private Sprite soft;

    public Color NormalColor = Color.white;

    public Color NotEnoughColor = Color.red;

    protected void Awake()
    {   
        // GetComponentInChildren also checks this object itself and, with true, inactive children;
        // the first match is used.
        price = GetComponentInChildren<Text>(true);
        currency = GetComponentInChildren<Image>(true);

        Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedChanged += this.ApplySkinPrice;

        hard = Resources.Load<Sprite>("bars");
        soft = Resources.Load<Sprite>("coins");
    }

    private void OnEnable()
    {
        this.ApplySkinPrice(Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);
    }

    private void OnDestroy()
    {
        if (Altevel.Singleton<Altevel.SkinSelection>.IsExist())
        {
            Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedChanged -= this.ApplySkinPrice;
        }
    }

    private void ApplySkinPrice(Altevel.ESkinType skinType)
    {
        // The Default skin leaves the previous price and icon as they are.
        if (skinType == Altevel.ESkinType.Default) return;

        Altevel.SkinData data = Altevel.Singleton<Altevel.SkinManager>.Instance.GetData(skinType);

        string priceText = Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetPrice(data.MarketId);
        bool canAfford = Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.CanAfford(data.MarketId);
        Altevel.AlienMassacreStore.TypeOfCurrency currencyType = Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetPurchaseCurrency(data.MarketId);

        this.ApplyCurrencyImage(currencyType);

        // Affordability picks the text color, e.g. NotEnoughColor (red by default) when CanAfford
        // is false.
        Color priceColor = canAfford ? NormalColor : NotEnoughColor;
        this.price.text = priceText.Colorize(priceColor);
    }

    /// <summary>
    /// Real hides the icon; Hard shows bars and Soft shows coins; any other value keeps the current
    /// sprite but enables the image.
    /// </summary>
    private void ApplyCurrencyImage(TypeOfCurrency typeOfCurrency)
    {
        if (typeOfCurrency == TypeOfCurrency.Real)
        {
            this.currency.enabled = false;
            return;
        }
        if (typeOfCurrency == TypeOfCurrency.Hard)
            this.currency.sprite = hard;

        if (typeOfCurrency == TypeOfCurrency.Soft)
            this.currency.sprite = soft;

        this.currency.enabled = true;
    }
}
