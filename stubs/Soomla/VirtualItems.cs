// Stand-in for the Soomla Store library: virtual items and purchase types; balances kept in PlayerPrefs.
using UnityEngine;

namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string ID;
		public string Name;
		public string Description;

		protected VirtualItem(string name, string description, string itemId)
		{
			this.Name = name;
			this.Description = description;
			this.ID = itemId;
		}

		public string ItemId
		{
			get { return this.ID; }
		}

		public int GetBalance()
		{
			return PlayerPrefs.GetInt("soomla.balance." + this.ID, 0);
		}

		public int Give(int amount)
		{
			return this.Give(amount, true);
		}

		public int Take(int amount)
		{
			return this.Take(amount, true);
		}

		/// <summary>
		/// notify: whether the balance event is raised.
		/// </summary>
		public abstract int Give(int amount, bool notify);

		public abstract int Take(int amount, bool notify);

		/// <summary>
		/// Adds (or with a negative amount takes) to the stored balance, never below 0.
		/// </summary>
		protected int AddBalance(int amount)
		{
			int balance = System.Math.Max(0, this.GetBalance() + amount);
			PlayerPrefs.SetInt("soomla.balance." + this.ID, balance);
			PlayerPrefs.Save();
			return balance;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}

		public override int Give(int amount, bool notify)
		{
			int balance = this.AddBalance(amount);
			if (notify)
			{
				StoreEvents.OnCurrencyBalanceChanged(this, balance, amount);
			}
			return balance;
		}

		public override int Take(int amount, bool notify)
		{
			int balance = this.AddBalance(-amount);
			if (notify)
			{
				StoreEvents.OnCurrencyBalanceChanged(this, balance, -amount);
			}
			return balance;
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			this.PurchaseType = purchaseType;
			purchaseType.AssociatedItem = this;
		}

		public bool CanAfford()
		{
			return this.PurchaseType.CanAfford();
		}

		protected virtual bool CanBuy()
		{
			return true;
		}

		public void Buy(string payload)
		{
			if (!this.CanBuy())
			{
				return;
			}
			this.PurchaseType.Buy(payload);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		public override int Give(int amount, bool notify)
		{
			int balance = this.AddBalance(amount);
			if (notify)
			{
				StoreEvents.OnGoodBalanceChanged(this, balance, amount);
			}
			return balance;
		}

		public override int Take(int amount, bool notify)
		{
			int balance = this.AddBalance(-amount);
			if (notify)
			{
				StoreEvents.OnGoodBalanceChanged(this, balance, -amount);
			}
			return balance;
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// Owned once: the balance is at most 1, and an owned one is not bought again.
	/// </summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		public override int Give(int amount, bool notify)
		{
			if (this.GetBalance() >= 1)
			{
				return 1;
			}
			return base.Give(System.Math.Min(amount, 1), notify);
		}

		protected override bool CanBuy()
		{
			return this.GetBalance() < 1;
		}
	}

	/// <summary>
	/// A pack of GoodAmount of the good GoodItemId; giving the pack gives the good.
	/// </summary>
	public class SingleUsePackVG : VirtualGood
	{
		public string GoodItemId;
		public int GoodAmount;

		public SingleUsePackVG(string goodItemId, int amount, string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			this.GoodItemId = goodItemId;
			this.GoodAmount = amount;
		}

		public override int Give(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(this.GoodItemId).Give(this.GoodAmount * amount, notify);
		}

		public override int Take(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(this.GoodItemId).Take(this.GoodAmount * amount, notify);
		}
	}

	/// <summary>
	/// A pack of CurrencyAmount of the currency CurrencyItemId; giving the pack gives the currency.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			this.CurrencyAmount = currencyAmount;
			this.CurrencyItemId = currencyItemId;
		}

		public override int Give(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(this.CurrencyItemId).Give(this.CurrencyAmount * amount, notify);
		}

		public override int Take(int amount, bool notify)
		{
			return StoreInfo.GetItemByItemId(this.CurrencyItemId).Take(this.CurrencyAmount * amount, notify);
		}
	}

	public abstract class PurchaseType
	{
		public PurchasableVirtualItem AssociatedItem;

		public abstract void Buy(string payload);

		public abstract bool CanAfford();
	}

	/// <summary>
	/// Paid with Amount of the item TargetItemId (a currency).
	/// </summary>
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			this.TargetItemId = targetItemId;
			this.Amount = amount;
		}

		public override bool CanAfford()
		{
			return StoreInfo.GetItemByItemId(this.TargetItemId).GetBalance() >= this.Amount;
		}

		/// <summary>
		/// Only OnItemPurchased is raised here, after a paid purchase; the library raises
		/// OnItemPurchaseStarted first, before it checks the balance.
		/// </summary>
		public override void Buy(string payload)
		{
			VirtualItem target = StoreInfo.GetItemByItemId(this.TargetItemId);
			// Not enough: nothing happens (the library throws InsufficientFundsException; no caller catches it).
			if (target.GetBalance() < this.Amount)
			{
				return;
			}
			target.Take(this.Amount);
			this.AssociatedItem.Give(1);
			StoreEvents.OnItemPurchased(this.AssociatedItem, payload);
		}
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;

		public MarketItem(string productId, double price)
		{
			this.ProductId = productId;
			this.Price = price;
		}
	}

	/// <summary>
	/// Paid with real money through the market; here it answers unpaid (see SoomlaStore.BuyMarketItem).
	/// </summary>
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			this.MarketItem = new MarketItem(productId, price);
		}

		public override bool CanAfford()
		{
			return true;
		}

		public override void Buy(string payload)
		{
			SoomlaStore.BuyMarketItem(this.AssociatedItem);
		}
	}
}
