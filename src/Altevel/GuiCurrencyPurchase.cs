/*
 * Fills a currency-pack tile's child Texts named Price and Count with the price and amount the
 * Store reports for PurchaseId.
 */
using System.Collections;
using System.Linq;
using Altevel;
using UnityEngine;
using UnityEngine.UI;
using Altevel.AlienMassacreStore;

namespace Altevel {
    public class GuiCurrencyPurchase : MonoBehaviour {
        public string PurchaseId;

        private Text price;
        private Text count;

        private IEnumerator Start() {
            // The lookups wait for the end of the first frame. First throws if either named child
            // Text is missing.
            yield return new WaitForEndOfFrame();
            Text[] texts = GetComponentsInChildren<Text>();
            price = texts.First(x => x.name == "Price");
            count = texts.First(x => x.name == "Count");

            int amountValue = Store.Instance.GetPurchaseAmount(PurchaseId);
            string priceValue = Store.Instance.GetPrice(PurchaseId);

            count.text = amountValue.ToString();
            price.text = priceValue;
        }
    }
}
