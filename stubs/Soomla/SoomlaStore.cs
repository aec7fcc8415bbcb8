// Stand-in for the Soomla Store library: catalogue, inventory and events; a market (real-money) purchase answers unpaid
// (only a test's own call can make it pay).
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public class VirtualCategory
	{
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }

		public static bool Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			Initialized = true;
			return true;
		}

		/// <summary>
		/// Set only by a test's own call: the market then answers paid. The start never sets it.
		/// </summary>
		public static bool MarketPaysInTests;

		/// <summary>
		/// No market here: the purchase is cancelled and nothing is given, unless a test made the market pay.
		/// </summary>
		internal static void BuyMarketItem(PurchasableVirtualItem item)
		{
			if (!MarketPaysInTests)
			{
				UnityEngine.Debug.Log("market purchase " + item.ItemId + ": unpaid");
				return;
			}
			UnityEngine.Debug.Log("market purchase " + item.ItemId + ": paid");
			item.Give(1);
			StoreEvents.OnItemPurchased(item, "");
		}
	}

	public static class StoreInfo
	{
		private static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		internal static void SetStoreAssets(IStoreAssets storeAssets)
		{
			items.Clear();
			foreach (var item in storeAssets.GetCurrencies()) items[item.ItemId] = item;
			foreach (var item in storeAssets.GetGoods()) items[item.ItemId] = item;
			foreach (var item in storeAssets.GetCurrencyPacks()) items[item.ItemId] = item;
		}

		/// <summary>
		/// Null when no item has this id.
		/// </summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			items.TryGetValue(itemId, out item);
			return item;
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).Buy("");
		}
	}

	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
	}
}
