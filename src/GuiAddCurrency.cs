/*
 * Registers AddCurrency as the click listener of the Button on this GameObject in Start, so
 * GetComponent must find a Button there. Currency and Amount (10 by default) are inspector
 * settings.
 */
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

public class GuiAddCurrency : MonoBehaviour {
    public TypeOfCurrency Currency;
    public int Amount = 10;

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(AddCurrency);
    }

    private void AddCurrency() {
    }
}
