/*
 * Builds the Soomla store catalogue from lists edited in the inspector and hands it to
 * SoomlaStore. Initialize first converts CurrencyInfo entries to VirtualCurrency objects,
 * recording the soft and hard currency as it goes. It then turns the currency-pack list, and the
 * outfit, bonus and weapon lists combined, into VirtualCurrencyPack and VirtualGood arrays. Their
 * prices point either at those currencies or at a market product. Only after the three arrays
 * exist is the object passed to SoomlaStore.Initialize, which reads them back through the
 * IStoreAssets getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using UnityEngine;

namespace Altevel.AlienMassacreStore {
    public class AlienMassacreStoreAssets : MonoBehaviour, IStoreAssets {
        public int GetVersion() {
            return Version;
        }

        /// <summary>
        /// Returned to Soomla by GetVersion through the IStoreAssets interface.
        /// </summary>
        public int Version;

        public List<CurrencyInfo> CurrenciesInfo;
        public List<PurchaseInfo> CurrencyPacks;
        public List<PurchaseInfo> Outfits;
        public List<PurchaseInfo> Weapons;
        public List<PurchaseInfo> Bonuses;

        private VirtualCurrency[] currencies;
        private VirtualGood[] goods;
        private VirtualCurrencyPack[] currencyPacks;
        /// <summary>
        /// Set by ConvertToCurrency during Initialize, and GetPurchaseType reads the ItemId of
        /// whichever currency a price uses. If two CurrenciesInfo entries share a type, the later
        /// one wins.
        /// </summary>
        public VirtualCurrency HardCurrency;
        public VirtualCurrency SoftCurrency;
        public float HardToSoftConversionBase = 10000.0f;

        public void Initialize() {
            // Once Soomla reports that it is initialized, later calls do nothing, so the asset
            // arrays are not rebuilt and descriptions are not rewritten again.
            if (SoomlaStore.Initialized) {
                return;
            }

            // Turns the two-character sequence backslash-n, as typed into an inspector field, into
            // a CRLF line break. Each currency pack's Description is rewritten in place, while
            // outfit, weapon and bonus descriptions are left as they are.
            foreach (var pack in CurrencyPacks) {
                pack.Description = pack.Description.Replace("\\n", "\r\n");
            }

            // Currencies must be converted before packs and goods, because ConvertToCurrency fills
            // SoftCurrency and HardCurrency, which GetPurchaseType dereferences for soft and hard
            // prices.
            this.currencies = CurrenciesInfo.Select(x => ConvertToCurrency(x)).ToArray();
            this.currencyPacks = this.CurrencyPacks.Where(x => x.IsCurrency()).Select(x => this.ConvertToCurrencyPurchase(x)).ToArray();
           
            
            // Goods keep the order outfits, then bonuses, then weapons. Entries failing IsGood are
            // dropped, and a kept entry whose TypeOfPurchase matches no case makes ConvertToGood
            // throw.
            var items = Outfits.Concat(Bonuses).Concat(Weapons);
            this.goods = items.Where(x => x.IsGood()).Select(x => this.ConvertToGood(x)).ToArray();

            // Must come last, because Soomla pulls the catalogue through GetCurrencies,
            // GetCurrencyPacks, GetGoods and GetCategories, which return the arrays built above.
            SoomlaStore.Initialize(this);
        }

        private VirtualCurrency ConvertToCurrency(CurrencyInfo currencyInfo) {
            VirtualCurrency currency = new VirtualCurrency(currencyInfo.Name, currencyInfo.Description, currencyInfo.CurrencyID);
            if (currencyInfo.TypeOfCurrency == TypeOfCurrency.Soft) {
                SoftCurrency = currency;
            }
            if (currencyInfo.TypeOfCurrency == TypeOfCurrency.Hard) {
                HardCurrency = currency;
            }
            return currency;
        }

        public VirtualGood[] GetGoods() {
            return this.goods;
        }

        /// <summary>
        /// No categories are defined, and an empty array is returned rather than null.
        /// </summary>
        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[0];
        }

        public VirtualCurrency[] GetCurrencies() {
            return currencies;
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            return this.currencyPacks;
        }

        private VirtualGood ConvertToGood(PurchaseInfo info) {
            PurchaseType purchaseType = GetPurchaseType(info);
            VirtualGood vg = null;
            switch (info.TypeOfPurchase) {
                case TypeOfPurchase.LifetimeVG:
                    vg = new LifetimeVG(
                        info.Name, 
                        info.Description, 
                        info.ItemId,  
                        purchaseType);
                    break;
                case TypeOfPurchase.SingleUseVG:
                    vg = new SingleUseVG(
                        info.Name, 
                        info.Description, 
                        info.ItemId, 
                        purchaseType);
                    break;
                // For a pack, ItemId names the single good it contains and PurchaseId becomes the
                // pack's own item ID, so one PurchaseInfo carries both IDs.
                case TypeOfPurchase.SingleUsePackVG:
                    vg = new SingleUsePackVG(
                            info.ItemId, 
                            info.CountInPurchase, 
                        info.Name, 
                        info.Description, 
                        info.PurchaseId, 
                        purchaseType);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return vg;
        }

        private PurchaseType GetPurchaseType(PurchaseInfo info) {
            PurchaseType purchaseType;
            // Soft and hard prices become PurchaseWithVirtualItem against that currency's ItemId,
            // with Cost cast to int so any fraction is dropped. Real prices become a market
            // purchase keyed by PurchaseId, with Cost as the price.
            switch (info.TypeOfCurrency) {
                case TypeOfCurrency.Soft:
                    purchaseType = new PurchaseWithVirtualItem(SoftCurrency.ItemId, (int)info.Cost);
                    break;
                case TypeOfCurrency.Hard:
                    purchaseType = new PurchaseWithVirtualItem(HardCurrency.ItemId, (int)info.Cost);
                    break;
                case TypeOfCurrency.Real:
                    purchaseType = new PurchaseWithMarket(info.PurchaseId, (double)info.Cost);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return purchaseType;
        }

        /// <summary>
        /// Here PurchaseId is the pack's own item ID, ItemId is the currency it grants and
        /// CountInPurchase is the amount granted, for example 500 units of the soft currency.
        /// </summary>
        private VirtualCurrencyPack ConvertToCurrencyPurchase(PurchaseInfo info) {
            PurchaseType purchaseType = GetPurchaseType(info);

            VirtualCurrencyPack virtualItem = new VirtualCurrencyPack(
                info.Name, 
                info.Description, 
                info.PurchaseId, 
                info.CountInPurchase, 
                info.ItemId, 
                purchaseType);
            return virtualItem;
        }
    }

    /// <summary>
    /// Serializable so Unity can edit CurrenciesInfo entries in the inspector. TypeOfCurrency
    /// decides whether the converted currency is stored as SoftCurrency or HardCurrency.
    /// </summary>
    [Serializable]
    public class CurrencyInfo {
        public string CurrencyID;
        public string Name;
        public string Description;
        public TypeOfCurrency TypeOfCurrency;
    }
}
