namespace Altevel.AlienMassacreStore
{
    /// <summary>
    /// What a price is paid in: the soft or hard virtual currency, or real money on the market.
    /// </summary>
    public enum TypeOfCurrency
    {
        Soft,
        Hard,
        Real
    }
}
