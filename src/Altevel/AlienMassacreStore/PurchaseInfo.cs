/*
 * Serializable description of one store purchase: its id, name and description, its kind, how many
 * of which item it grants, and its cost and currency. The two helpers sort purchases by
 * TypeOfPurchase.
 */
using System;
using UnityEngine;

namespace Altevel.AlienMassacreStore
{
    [Serializable]
	public class PurchaseInfo {
        [Header("Purchase Info")]
        public string PurchaseId;

	    public string Name;

	    public string Description;

	    public TypeOfPurchase TypeOfPurchase;

        [Header("Item info")]
        public int CountInPurchase;

	    public string ItemId;

        [Header("Cash Info")]
	    public float Cost;

	    public TypeOfCurrency TypeOfCurrency;

	    public bool IsCurrency()
	    {
	        return this.TypeOfPurchase == TypeOfPurchase.CurrencyPack;
	    }

	    public bool IsGood()
	    {
	        // Three kinds count as goods: LifetimeVG, SingleUseVG and SingleUsePackVG.
	        // CurrencyPack and every other kind return false.
	        return TypeOfPurchase == TypeOfPurchase.LifetimeVG || TypeOfPurchase == TypeOfPurchase.SingleUseVG ||
	               TypeOfPurchase == TypeOfPurchase.SingleUsePackVG;
	    }
	}
}
