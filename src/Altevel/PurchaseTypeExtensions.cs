using System.Globalization;
using Soomla.Store;

namespace Altevel
{
    public static class PurchaseTypeExtensions
    {
        /// <summary>
        /// The price as shown on a tile: the currency amount, or the market price for real money.
        /// </summary>
        public static string GetPrice(this PurchaseType purchaseType)
        {
            var withMarket = purchaseType as PurchaseWithMarket;
            if (withMarket != null)
            {
                return withMarket.MarketItem.Price.ToString("0.00", CultureInfo.InvariantCulture);
            }

            return ((PurchaseWithVirtualItem)purchaseType).Amount.ToString();
        }
    }
}
