using System;
using System.Linq;
using Soomla.Store;
using UnityEngine;

namespace Altevel.AlienMassacreStore
{
    /// <summary>
    /// The game's store over SOOMLA. It starts the catalogue of the AlienMassacreStoreAssets on its
    /// own object and answers prices, balances and purchases by item id.
    /// </summary>
    [SingletonPrefab("[Resource]Store")]
    public class Store : Singleton<Store>
    {
        private AlienMassacreStoreAssets assets;

        /// <summary>
        /// Raised after every completed purchase (item, payload), paid with a currency or on the
        /// market.
        /// </summary>
        public event Action<PurchasableVirtualItem, string> ItemPurchased;

        public bool IsInitialized
        {
            get { return SoomlaStore.Initialized; }
        }

        protected override void Awake()
        {
            base.Awake();
            this.assets = this.GetComponent<AlienMassacreStoreAssets>();
            this.assets.Initialize();
            StoreEvents.OnItemPurchased += this.OnItemPurchased;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StoreEvents.OnItemPurchased -= this.OnItemPurchased;
        }

        private void OnItemPurchased(PurchasableVirtualItem item, string payload)
        {
            if (this.ItemPurchased != null)
            {
                this.ItemPurchased(item, payload);
            }
        }

        /// <summary>
        /// False when the player cannot pay; then nothing is bought.
        /// </summary>
        public bool BuyItem(string id)
        {
            if (!this.CanAfford(id))
            {
                return false;
            }

            StoreInventory.BuyItem(id);
            return true;
        }

        public bool CanAfford(string id)
        {
            return this.GetItem(id).CanAfford();
        }

        public bool CanAffordHard(int amount)
        {
            return this.GetHardBalance() >= amount;
        }

        /// <summary>
        /// A soft-currency item whose missing soft currency the hard balance can cover.
        /// </summary>
        public bool CanAffordAutoconversion(string id)
        {
            return this.GetPurchaseCurrency(id) == TypeOfCurrency.Soft && this.CanAffordHard(this.GetConversionCost(id));
        }

        /// <summary>
        /// Converts the hard currency that covers the missing soft currency, then buys the item.
        /// </summary>
        public void PurchaseWithAutoconversion(string id)
        {
            int hardAmount = this.GetConversionCost(id);
            this.SpendHard(hardAmount, true);
            this.AddSoft((int)(hardAmount * this.assets.HardToSoftConversionBase), true);
            this.BuyItem(id);
        }

        /// <summary>
        /// Hard currency needed for the soft currency missing, one hard unit giving
        /// HardToSoftConversionBase soft units.
        /// </summary>
        private int GetConversionCost(string id)
        {
            var price = (PurchaseWithVirtualItem)this.GetItem(id).PurchaseType;
            int shortfall = price.Amount - this.GetSoftBalance();
            return Mathf.CeilToInt(shortfall / this.assets.HardToSoftConversionBase);
        }

        public TypeOfCurrency GetPurchaseCurrency(string id)
        {
            var purchaseType = this.GetItem(id).PurchaseType;
            if (purchaseType is PurchaseWithMarket)
            {
                return TypeOfCurrency.Real;
            }

            var currencyId = ((PurchaseWithVirtualItem)purchaseType).TargetItemId;
            return currencyId == this.GetCurrencyId(TypeOfCurrency.Hard) ? TypeOfCurrency.Hard : TypeOfCurrency.Soft;
        }

        public string GetPrice(string id)
        {
            return this.GetItem(id).PurchaseType.GetPrice();
        }

        /// <summary>
        /// The size of a pack, or 1 for a single item.
        /// </summary>
        public int GetPurchaseAmount(string id)
        {
            var item = this.GetItem(id);
            if (item is VirtualCurrencyPack)
            {
                return ((VirtualCurrencyPack)item).CurrencyAmount;
            }
            if (item is SingleUsePackVG)
            {
                return ((SingleUsePackVG)item).GoodAmount;
            }
            return 1;
        }

        /// <summary>
        /// A weapon's good is listed in the catalogue under the weapon's name.
        /// </summary>
        public string GetWeaponMarketId(TypeOfWeapon weapon)
        {
            return weapon.ToString();
        }

        public bool IsWeaponOpened(TypeOfWeapon weapon)
        {
            return StoreInfo.GetItemByItemId(this.GetWeaponMarketId(weapon)).GetBalance() > 0;
        }

        public string GetSelectedSkinMarketId(ESkinType skin)
        {
            return Singleton<SkinManager>.Instance.GetData(skin).MarketId;
        }

        public int GetSoftBalance()
        {
            return this.GetCurrency(TypeOfCurrency.Soft).GetBalance();
        }

        public int GetHardBalance()
        {
            return this.GetCurrency(TypeOfCurrency.Hard).GetBalance();
        }

        public bool CheckCurrency(VirtualCurrency currency, TypeOfCurrency typeOfCurrency)
        {
            return currency.ItemId == this.GetCurrencyId(typeOfCurrency);
        }

        /// <summary>
        /// notify: whether the balance change is announced (StoreEvents.OnCurrencyBalanceChanged).
        /// </summary>
        public void AddCurrency(TypeOfCurrency typeOfCurrency, int amount, bool notify)
        {
            this.GetCurrency(typeOfCurrency).Give(amount, notify);
        }

        public void AddSoft(int amount, bool notify)
        {
            this.AddCurrency(TypeOfCurrency.Soft, amount, notify);
        }

        public void SpendHard(int amount, bool notify)
        {
            this.GetCurrency(TypeOfCurrency.Hard).Take(amount, notify);
        }

        /// <summary>
        /// As in AlienMassacreStoreAssets, the last currency entry of a type is the one in use.
        /// </summary>
        private string GetCurrencyId(TypeOfCurrency typeOfCurrency)
        {
            return this.assets.CurrenciesInfo.Last(x => x.TypeOfCurrency == typeOfCurrency).CurrencyID;
        }

        private VirtualItem GetCurrency(TypeOfCurrency typeOfCurrency)
        {
            return StoreInfo.GetItemByItemId(this.GetCurrencyId(typeOfCurrency));
        }

        private PurchasableVirtualItem GetItem(string id)
        {
            return (PurchasableVirtualItem)StoreInfo.GetItemByItemId(id);
        }
    }
}
