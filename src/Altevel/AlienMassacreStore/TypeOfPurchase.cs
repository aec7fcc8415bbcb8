namespace Altevel.AlienMassacreStore
{
    /// <summary>
    /// The SOOMLA item kind a PurchaseInfo becomes in the catalogue.
    /// </summary>
    public enum TypeOfPurchase
    {
        CurrencyPack,
        LifetimeVG,
        SingleUseVG,
        SingleUsePackVG
    }
}
