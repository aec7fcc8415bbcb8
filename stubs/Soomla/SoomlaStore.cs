// Stand-in for the Soomla Store library: catalogue, inventory and events; a market (real-money) purchase answers unpaid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualCategory
	{
	}

	public static class SoomlaStore
	{
		private static readonly HashSet<string> paidMarketItems = new HashSet<string>();

		public static bool Initialized { get; private set; }

		public static bool Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			Initialized = true;
			return true;
		}

		/// <summary>
		/// For tests only (nothing in the game calls it): the next market purchase of this item is paid.
		/// </summary>
		public static void TestMarkMarketPurchasePaid(string itemId)
		{
			paidMarketItems.Add(itemId);
		}

		internal static void BuyMarketItem(PurchasableVirtualItem item, string payload)
		{
			// No market here: unless a test marked it paid, the purchase is cancelled and nothing is given.
			if (!paidMarketItems.Remove(item.ItemId))
			{
				UnityEngine.Debug.Log("market purchase " + item.ItemId + ": unpaid");
				return;
			}
			item.Give(1);
			StoreEvents.OnItemPurchased(item, payload);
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
