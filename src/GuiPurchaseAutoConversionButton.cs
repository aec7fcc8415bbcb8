/*
 * When clicked, takes the pending item id from NotEnoughSoftPopup and hides the windows. It then
 * buys the item with auto-conversion if that is affordable, and otherwise shows
 * NotEnoughHardPopup.
 */
using UnityEngine;

public class GuiPurchaseAutoConversionButton : Altevel.AutocacheButton
{
	protected override void OnButtonClick()
	{
		// The id is read before the windows are hidden.
		string itemMarketId = Altevel.Singleton<Altevel.NotEnoughSoftPopup>.Instance.CurrentPurchaseId;
		Altevel.Singleton<Altevel.WindowManager>.Instance.HideAnimated();

		if (Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.CanAffordAutoconversion(itemMarketId))
		{
			Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.PurchaseWithAutoconversion(itemMarketId);
		}
		else
		{
			Altevel.Singleton<Altevel.NotEnoughHardPopup>.Instance.Show();
		}
	}
}
