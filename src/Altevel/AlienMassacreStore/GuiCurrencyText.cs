/*
 * Shows the balance of the soft or hard currency in a cached UI Text. OnEnable writes the current
 * balance, deferring to the end of the frame if the Store is not yet initialized. From Start until
 * destruction, each Soomla currency-balance event for the chosen currency replaces the text with
 * the new total.
 */
using Altevel;
using Soomla.Store;
using UnityEngine.UI;
using Altevel.AlienMassacreStore;
using UnityEngine;

namespace Altevel.AlienMassacreStore {
    public class GuiCurrencyText : AutocacheBehaviour<Text> {
        public TypeOfCurrency Currency;

        public void Start() {
            StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }

        private void OnCurrencyBalanceChanged(VirtualCurrency currency, int resultAmount, int changeAmount) {
            // CheckCurrency filters events down to the currency chosen in the inspector. The
            // subscription stays active while the object is disabled, so the text keeps tracking
            // the balance.
            if (Store.Instance.CheckCurrency(currency, Currency)) {
                if (Currency == TypeOfCurrency.Soft) {
                    cachedComponent.text = resultAmount.ToString();
                }
                else {
                    cachedComponent.text = resultAmount.ToString();
                }
            }
        }

        public void OnEnable() {
            if (Store.Instance.IsInitialized) {
                SetBalanceToText();
            }
            else {
                StartCoroutine(UtilsCoroutine.ExecuteOnTheEndOfFrame(SetBalanceToText));
            }
        }

        private void SetBalanceToText() {
            // A Real setting matches neither branch and leaves the text unchanged.
            if (Currency == TypeOfCurrency.Soft) {
                cachedComponent.text = Store.Instance.GetSoftBalance().ToString();
            }
            if (Currency == TypeOfCurrency.Hard) {
                cachedComponent.text = Store.Instance.GetHardBalance().ToString();
            }
        }

        public void OnDestroy() {
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
        }
    }
}
