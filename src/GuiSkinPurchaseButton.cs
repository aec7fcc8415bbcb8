/*
 * When clicked, buys the selected skin's store item if it is affordable. Otherwise it shows the
 * popup that matches the item's currency.
 */
using System;
using UnityEngine;

public class GuiSkinPurchaseButton : Altevel.AutocacheButton
{
	protected override void OnButtonClick()
	{
		string itemMarketId = Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetSelectedSkinMarketId(Altevel.Singleton<Altevel.SkinSelection>.Instance.SelectedSkin);
		if (Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.CanAfford(itemMarketId))
		{
			Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.BuyItem(itemMarketId);
		}
		else
		{
			var type = Altevel.Singleton<Altevel.AlienMassacreStore.Store>.Instance.GetPurchaseCurrency(itemMarketId);		

			switch (type)
			{
				case Altevel.AlienMassacreStore.TypeOfCurrency.Soft:
					{
						// The item id is passed along so the popup holds on to which purchase
						// failed.
						Altevel.Singleton<Altevel.NotEnoughSoftPopup>.Instance.Show(itemMarketId);
						break;
					}
				case Altevel.AlienMassacreStore.TypeOfCurrency.Hard:
					{
						Altevel.Singleton<Altevel.NotEnoughHardPopup>.Instance.Show();
						break;
					}
				case Altevel.AlienMassacreStore.TypeOfCurrency.Real:
					{
						// Real-money items show no popup.
						break;
					}
				default:
					// Thrown for any currency type not handled above.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
