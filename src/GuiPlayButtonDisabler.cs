/*
 * Makes the button interactable only while the selected skin is opened. Start sets the starting
 * state and subscribes to skin changes and store purchases. A purchase enables the button only
 * when the bought item's ItemId equals the selected skin's MarketId. Handlers are removed on
 * destroy, but only from singletons that still exist.
 */
using Altevel.AlienMassacreStore;
using Soomla.Store;

public class GuiPlayButtonDisabler : Altevel.AutocacheBehaviour<UnityEngine.UI.Button>
{
	private void Start()
	{
		Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedChanged += Instance_SelectedChanged;
		Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased += Instance_ItemPurchased;
		Instance_SelectedChanged(Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);
	}

	/// <summary>
	/// This handler only ever enables the button; it is disabled again only through a selection
	/// change.
	/// </summary>
	private void Instance_ItemPurchased(PurchasableVirtualItem arg1, string arg2)
	{
		var data = Altevel.Singleton<Altevel.SkinManager>.Instance.GetData(Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);
		var marketId = data.MarketId;

		if (arg1.ItemId == marketId)
		{
			cachedComponent.interactable = true;
		}
	}

	private void Instance_SelectedChanged(Altevel.ESkinType obj)
	{
		bool isUnlocked = Altevel.Singleton<Altevel.SkinManager>.Instance.IsSkinOpened(obj);
		cachedComponent.interactable = isUnlocked;
	}

	public void OnDestroy()
	{
		if (Altevel.Singleton<Altevel.SkinSelection>.IsExist())
		{
			Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedChanged -= Instance_SelectedChanged;
		}
		if (Altevel.Singleton<Altevel.AlienMassacreStore.Store>.IsExist())
		{
			Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.ItemPurchased -= Instance_ItemPurchased;
		}
	}
}
