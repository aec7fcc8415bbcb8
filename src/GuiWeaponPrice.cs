/*
 * Shows a weapon's price and currency icon. Awake takes the first child Text and Image and loads
 * the "bars" sprite for hard currency and the "coins" sprite for soft currency. OnEnable runs
 * ApplyWeaponPrice at the end of the frame. GuiPurchaseWeaponButton also calls it directly after
 * setting Weapon.
 */
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

public class GuiWeaponPrice : MonoBehaviour {

    public TypeOfWeapon Weapon;

    public Color NormalColor = Color.white;
    public Color NotEnoughColor = Color.red;

    private Text price;
    private Image currency;

    private Sprite hard;
    private Sprite soft;

    protected void Awake()
    {
        this.price = this.GetComponentInChildren<Text>(true);
        this.currency = this.GetComponentInChildren<Image>(true);
        this.hard = Resources.Load<Sprite>("bars");
        this.soft = Resources.Load<Sprite>("coins");
    }

    void OnEnable()
    {
        this.StartCoroutine(UtilsCoroutine.ExecuteOnTheEndOfFrame(this.ApplyWeaponPrice));
    }

    public void ApplyWeaponPrice()
    {
        var weaponMarketId = Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetWeaponMarketId(this.Weapon);
        // The price, affordability and currency are all asked of the Store by the same market id.
        var priceString = Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetPrice(weaponMarketId);
        var canAfford = Singleton<Altevel.AlienMassacreStore.Store>.Instance.CanAfford(weaponMarketId);
        var currencyType = Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetPurchaseCurrency(weaponMarketId);
        this.ApplyCurrencyImage(currencyType);

        Color targetColor = canAfford ? this.NormalColor : this.NotEnoughColor;
        if (this.price != null)
        {
            // The colour goes into the text itself through Colorize: NotEnoughColor when the
            // weapon can't be afforded, NormalColor otherwise.
            this.price.text = priceString.Colorize(targetColor);
        }
    }

    void ApplyCurrencyImage(TypeOfCurrency typeOfCurrency)
    {
        if (this.currency == null)
        {
            return;
        }

        // Real-currency prices show no icon.
        if (typeOfCurrency == TypeOfCurrency.Real)
        {
            this.currency.enabled = false;
            return;
        }

        if (typeOfCurrency == TypeOfCurrency.Hard)
        {
            this.currency.sprite = this.hard;
        }

        if (typeOfCurrency == TypeOfCurrency.Soft)
        {
            this.currency.sprite = this.soft;
        }

        // A currency other than Hard or Soft keeps the previous sprite but still shows the icon.
        this.currency.enabled = true;
    }
}
