/*
 * Registers three named resources with EngineHost, each paired with a builder that runs only when
 * that name is requested. Each builder makes a root with Ui.Prefab, adds child objects and
 * components, sets their fields, activates the root and returns it. The ad manager gets one
 * network in its list, a 30 s period on its first settings entry and six provider children. The
 * revive popup routes its timer, its two offer buttons and Decline to the component's Kill. The
 * small pack popup fixes its purchase id and routes its two buttons to the popup's Buy and
 * Decline.
 */
using Altevel;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// "[Resource]AdManager" with its six providers (only Appodeal's network is in its list), "[Popup]SecondBreath"
    /// (the revive offer: its countdown, "ReviveAd", "BuyBack" and "Decline") and "[Popup]BuySmallPack".
    /// </summary>
    public static class AdPrefabs
    {
        public static void Register()
        {
            // The builder methods are passed as delegates, so none of them runs during
            // registration.
            EngineHost.RegisterResource("[Resource]AdManager", BuildAdManager);
            EngineHost.RegisterResource("[Popup]SecondBreath", BuildSecondBreath);
            EngineHost.RegisterResource("[Popup]BuySmallPack", BuildBuySmallPack);
        }

        private static Object BuildAdManager()
        {
            var root = Ui.Prefab("[Resource]AdManager");
            var manager = root.AddComponent<AdManager>();
            manager.IsDontDestroyable = true;
            manager.AdNetworksList.Add(TypeOfAdNetwork.Appodeal);
            // Untagged ads (the interstitials) at most one in 30 s.
            manager.AdSettings[0].Period = 30f;
            // Only this provider gets a Priority; the other five keep their default value.
            Ui.Object("Appodeal", root.transform).AddComponent<AppodealAdProvider>().Priority = 10;
            Ui.Object("AdColony", root.transform).AddComponent<AdColonyAdProvider>();
            Ui.Object("AdToApp", root.transform).AddComponent<AdToAppAdProvider>();
            Ui.Object("Applovin", root.transform).AddComponent<ApplovinAdProvider>();
            Ui.Object("Chartboost", root.transform).AddComponent<CbAdProvider>();
            Ui.Object("UnityAds", root.transform).AddComponent<UnityAdProvider>();
            root.SetActive(true);
            return root;
        }

        private static Object BuildSecondBreath()
        {
            var root = Ui.Prefab("[Popup]SecondBreath");
            var secondBreath = root.AddComponent<SecondBreath>();
            secondBreath.HealAmount = 0.5f;
            var timer = Ui.Text("Timer", root.transform, "").gameObject.AddComponent<Timer>();
            // The event is created before the Kill handler is attached to it further down.
            timer.TimerDone = new UnityEvent();

            var ad = Ui.Button("ReviveAd", root.transform);
            var manual = ad.gameObject.AddComponent<GuiAdManual>();
            manual.AdType = TypeOfAd.Rewarded;
            manual.AdTag = "SecondBreath";
            ad.gameObject.AddComponent<BuybackAdsDisabler>();
            var buyback = Ui.Button("BuyBack", root.transform);
            Ui.Text("Price", buyback.transform, "");
            buyback.gameObject.AddComponent<SecondBreatheBuyback>();
            // Only the two offer buttons go in this list; Decline is left out.
            timer.DisablingTimerButtons = new System.Collections.Generic.List<Button> { ad, buyback };

            // Declining, or the countdown running out, ends the run (Kill closes the offer).
            OnClick.Add(Ui.Button("Decline", root.transform), secondBreath, "Kill");
            // The timer's TimerDone event reaches the same Kill as the Decline button.
            OnClick.Add(timer, "TimerDone", secondBreath, "Kill");
            root.SetActive(true);
            return root;
        }

        private static Object BuildBuySmallPack()
        {
            var root = Ui.Prefab("[Popup]BuySmallPack");
            var popup = root.AddComponent<BuySmallPackPopup>();
            // The pack size is written twice, in this id and in the message text, so changing the
            // pack means editing both.
            popup.PurchaseId = "bars_10";
            Ui.Text("Message", root.transform, "10 bars");
            OnClick.Add(Ui.Button("BuyPack", root.transform), popup, "Buy");
            OnClick.Add(Ui.Button("NoThanks", root.transform), popup, "Decline");
            root.SetActive(true);
            return root;
        }
    }
}
