/*
 * Button that buys the second-breath revive with hard currency. When the player can afford Price,
 * clicking spends it and heals through SecondBreath. Otherwise it opens the small-pack purchase
 * popup, and the popup's callback either applies the buyback or kills the player.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class SecondBreatheBuyback : AutocacheButton
    {
        Text Text;
        public int Price = 2;

        protected override void Awake()
        {
            base.Awake();
            Text = GetComponentInChildren<Text>(true);
            UpdatePrice();
        }

        private void UpdatePrice()
        {
            // The price shows in red when the store cannot afford it. It is refreshed on Awake and
            // on every enable.
            var color = Singleton<AlienMassacreStore.Store>.Instance.CanAffordHard(Price) ? Color.white : Color.red;
            Text.text = Price.ToString().Colorize(color);
        }

        private void OnEnable()
        {
            UpdatePrice();
        }
        protected override void OnButtonClick()
        {
            if (Singleton<AlienMassacreStore.Store>.Instance.CanAffordHard(Price))
            {
                ApplyBuyback();
            }
            else
            {
                Singleton<BuySmallPackPopup>.Instance.Show(BoughtCallback);
            }
        }

        private void BoughtCallback(bool isBought)
        {
            if (isBought)
            {
                ApplyBuyback();
            }
            else
            {
                if (SingletonUtils.IsExist<SecondBreath>())
                    Singleton<SecondBreath>.Instance.Kill();
            }
        }

        private void ApplyBuyback()
        {
            if (SingletonUtils.IsExist<AlienMassacreStore.Store>())
                Singleton<AlienMassacreStore.Store>.Instance.SpendHard(Price, false);

            if (SingletonUtils.IsExist<SecondBreath>())
                Singleton<SecondBreath>.Instance.Heal();

            // Each buyback doubles the price for the next one: 2, then 4, then 8.
            Price *= 2;
            Singleton<AnalyticsWrapper>.Instance.SecondBreatheBuybackSucceed();
        }
    }
}
