/*
 * Shows the name, description and price of the item picked in a toggle group, and buys it. Awake
 * hooks every child toggle, the static currency-balance event and the Store purchase event, and
 * all of them lead to UpdateGui; OnDestroy removes the two store subscriptions. UpdateGui reads
 * the PurchaseId from the GuiPurchase on the first active toggle and looks the item up in
 * StoreInfo. It then fills the texts, and SetPriceText shows either "owned" or the price. Buy uses
 * the same first active toggle, so the item shown and the item bought are the same.
 */
namespace Altevel.AlienMassacreStore
{
    using System.Collections;
    using System.Linq;
    using Altevel;
    using Soomla.Store;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuiPurchasesController : MonoBehaviour
    {
        public Color NotEnoughMoneyColor = Color.red;
        public Color OwnedColor = Color.green;
        public Text Name;
        public Text Description;
        public Text Cost;
        public GameObject ButtonsOutline;
        public GameObject NotEnoughMoneyPopup;

        private ToggleGroup group;

        public ToggleGroup Group
        {
            get
            {
                return this.GetComponent(ref this.group);
            }
        }

        protected virtual void Awake()
        {
            var toggles = GetComponentsInChildren<Toggle>();
            foreach (var toggle in toggles)
            {
                toggle.onValueChanged.AddListener(this.ToggleValueChanged);
            }

            StoreEvents.OnCurrencyBalanceChanged += this.OnCurrencyBalanceChanged;
            Singleton<Store>.Instance.ItemPurchased += this.OnItemPurchased;
        }

        protected virtual void OnDestroy()
        {
            StoreEvents.OnCurrencyBalanceChanged -= this.OnCurrencyBalanceChanged;
            // The Store unsubscribe runs only while the Store singleton still exists. The static
            // StoreEvents unsubscribe above has no such check.
            if (Singleton<Store>.IsExist())
            {
                Singleton<Store>.Instance.ItemPurchased -= this.OnItemPurchased;
            }
        }

        private void OnCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int i, int amountAdded)
        {
            this.UpdateGui();
        }

        private void OnItemPurchased(PurchasableVirtualItem purchasableVirtualItem, string s)
        {
            this.UpdateGui();
        }

        protected virtual void OnEnable()
        {
            // The refresh is put off to the end of the frame in which the panel is enabled, not
            // run straight away in OnEnable.
            this.StartCoroutine(this.LateUpdateGui());
        }

        private IEnumerator LateUpdateGui()
        {
            yield return new WaitForEndOfFrame();
            this.UpdateGui();
        }

        private void ToggleValueChanged(bool isOn)
        {
            // When a ToggleGroup switches its selection, the old toggle reports off and the new
            // one reports on. Skipping the off call means one refresh per switch.
            if (!isOn)
            {
                return;
            }

            this.UpdateGui();
        }

        private void UpdateGui()
        {
            if (Group == null)
            {
                return;
            }

            var activeToggles = Group.ActiveToggles();

            // With no toggle selected, the texts keep whatever they last showed.
            if (activeToggles.Count() == 0)
            {
                return;
            }

            var firstActivatedToggle = activeToggles.First();
            var firsActivedTogglePurchase = firstActivatedToggle.GetComponent<GuiPurchase>();
            
            var item = StoreInfo.GetItemByItemId(firsActivedTogglePurchase.PurchaseId) as PurchasableVirtualItem;
            
            if (Name != null)
            {
                Name.text = item.Name;
            }
            
            if (Description != null)
            {
                Description.text = item.Description;
            }

            this.SetPriceText(firsActivedTogglePurchase.PurchaseId);
        }

        private void SetPriceText(string id)
        {
            var virtualItem = StoreInfo.GetItemByItemId(id);
            var lifetimeVG = virtualItem as LifetimeVG;

            // The outline is switched back on before each refresh. It is hidden again only in the
            // owned branch, and only when Cost is set.
            this.ButtonsOutline.SetActive(true);
            // Only lifetime goods can show as owned. For example, a LifetimeVG with balance 1
            // shows a green "owned" and returns, while a single-use good with a balance still
            // shows its price.
            if (lifetimeVG != null && lifetimeVG.GetBalance() > 0)
            {
                if (Cost != null)
                {
                    this.Cost.color = OwnedColor;
                    this.Cost.text = "owned";
                    this.ButtonsOutline.SetActive(false);
                }

                return;
            }

            var purchasableVirtualItem = virtualItem as PurchasableVirtualItem;
            var price = purchasableVirtualItem.PurchaseType.GetPrice();
            // The price text turns NotEnoughMoneyColor when CanAfford is false and stays plain
            // otherwise.
            var priceString = purchasableVirtualItem.PurchaseType.CanAfford() ? price : price.Colorize(NotEnoughMoneyColor);

            if (Cost != null)
            {
                // The colour is reset to white because the owned branch may have left it green.
                this.Cost.color = Color.white;
                this.Cost.text = priceString;
            }
        }

        public void Buy()
        {
            var toggle = Group.ActiveToggles().First();
            var purchase = toggle.GetComponent<GuiPurchase>();
            this.Buy(purchase.PurchaseId);
        }

        public void Buy(string purchaseId)
        {
            var itemIsBought = Singleton<Store>.Instance.BuyItem(purchaseId);
            if (!itemIsBought)
            {
                // Every false result from BuyItem opens the not-enough-money popup through the
                // WindowManager.
                Singleton<WindowManager>.Instance.Show(this.NotEnoughMoneyPopup);
                return;
            }
        }
    }
}
