/*
 * Drives the battle zone through typed commands and checks the rules for ads, revives, buy-back
 * and premium. Each check reads what the commands print, the time scale or the store balances.
 * Fall is the shared step: it brings the player to the revive offer and returns the printed text,
 * so a test can go on from the open SecondBreath popup. All but one test start from
 * GameFixture.Battlezone, where the spawners are destroyed and only the mobs a test spawns appear.
 * The premium test sets a static SoomlaStore flag and restores it in finally.
 */
using Altevel;
using Altevel.AlienMassacreStore;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The jobs of the ads, the revive offer at death, the buy-back and premium, through the typed commands.</summary>
    public class AdsTests
    {
        /// <summary>A mob comes to the player at his last point of health; gives what was printed until the offer opened.</summary>
        private static string Fall(GameFixture game)
        {
            // One point of health is left so that the spawned mob's first hit brings the player to
            // zero and opens the offer.
            Player.Instance.Health.SetValue(1);
            // Placed 1.5 units along x, so the mob reaches the player within the 1.5-second wait
            // below.
            MobsManager.Instance.Spawn(TypeOfMob.Moon_1Greengo, new Vector3(1.5f, 0, 0));
            var printed = game.Run("wait 1.5");
            // Fails here if the offer has not opened, so every caller may assume SecondBreath is
            // up when Fall returns.
            Assert.Contains("popup opened: [Popup]SecondBreath", printed);
            return printed;
        }

        [Fact]
        public void ThePausePopupShowsABannerWhileOpenAndAnInterstitialAfterItsDelayThatTheCooldownHoldsBack()
        {
            using (var game = GameFixture.Battlezone())
            {
                Player.Instance.IsInvulnerable = true;
                // The premium test waits the same 31 seconds before pausing, so there the missing
                // ads come from premium and not from timing.
                game.Run("wait 31");
                Assert.Contains("log: ad shown: banner", game.Run("tap Pause"));
                // The interstitial is expected to both open and close within 2.2 seconds of
                // pausing, while the banner stays up.
                var printed = game.Run("wait 1.2", "wait 1");
                Assert.Contains("log: ad shown: interstitial", printed);
                Assert.Contains("log: ad closed: interstitial", printed);
                // Return starts a countdown of about three seconds (see the battle zone pause
                // test), so 3.2 seconds covers it and the banner is closed by then.
                Assert.Contains("log: ad closed: banner", game.Run("tap Return", "wait 3.2"));
                // A second pause right after the first shows no interstitial within 2 seconds,
                // because the cooldown holds it back.
                Assert.DoesNotContain("interstitial", game.Run("tap Pause", "wait 2"));
            }
        }

        [Fact]
        public void AtZeroHealthTheReviveOfferPausesAndDecliningOrTheCountdownKills()
        {
            using (var game = GameFixture.Battlezone())
            {
                Fall(game);
                // A time scale of 0 shows that the offer pauses the game.
                Assert.Equal(0, Time.timeScale);
                Assert.Contains("Timer: \"4\"", game.Run("wait 0.5", "show"));
                // Five more seconds let the countdown run out. After that the run is over, the
                // collider is off and time runs again.
                Assert.Contains("popup opened: [Popup]GameOver", game.Run("wait 5"));
                Assert.False(Player.Instance.PlayerCollider.enabled);
                Assert.Equal(1, Time.timeScale);
            }
            // The decline path gets a fresh fixture so that nothing from the timed-out run carries
            // over.
            using (var game = GameFixture.Battlezone())
            {
                Fall(game);
                var printed = game.Run("tap Decline");
                Assert.Contains("popup opened: [Popup]GameOver", printed);
                Assert.Contains("popup closed: [Popup]SecondBreath", printed);
            }
        }

        [Fact]
        public void AWaitPrintsTheOfferOpeningAndClosingWithinItAndAMistypedWaitGoesOn()
        {
            using (var game = GameFixture.Battlezone())
            {
                // A bare wait and a non-numeric wait each print the usage line without stopping
                // the lines that follow.
                Assert.Contains("usage: wait SECONDS", game.Run("wait", "wait x"));
                Player.Instance.Health.SetValue(1);
                GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
                // One long wait prints both the opening and the closing of the offer, because the
                // countdown ends inside it.
                var printed = game.Run("wait 60");
                Assert.Contains("popup opened: [Popup]SecondBreath", printed);
                Assert.Contains("popup closed: [Popup]SecondBreath", printed);
            }
        }

        [Fact]
        public void ReviveForAnAdShowsTheVideoAndGivesHalfTheHealthAndAShortInvulnerabilityOnce()
        {
            using (var game = GameFixture.Battlezone())
            {
                Fall(game);
                var printed = game.Run("wait 0.2", "tap ReviveAd", "show");
                Assert.Contains("log: ad shown: rewarded video", printed);
                // The revive restores half of the 100 maximum health.
                Assert.Contains("player: health 50/100", printed);
                Assert.Contains("invulnerable", printed);
                Assert.Contains("bonus: Invulnerability", printed);
                Assert.Contains("log: ad closed: rewarded video", game.Run("wait 1"));
                // By 3.5 seconds after the revive (1 + 2.5), the invulnerability is over.
                Assert.DoesNotContain("invulnerable", game.Run("wait 2.5", "show"));

                // The ad revive works once per run, so at the second fall the ReviveAd button is
                // gone.
                Fall(game);
                Assert.Contains("no button ReviveAd", game.Run("wait 0.2", "tap ReviveAd"));
            }
        }

        [Fact]
        public void AnAdButtonWhoseInteractionIsNotManagedIsNotLockedWhenEnabled()
        {
            using (var game = new GameFixture())
            {
                // The object stays inactive until the flag is set. AddComponent on an active
                // object runs OnEnable at once, before IsInteractionManaged could be turned off.
                var ad = new GameObject("Ad");
                ad.SetActive(false);
                var button = ad.AddComponent<UnityEngine.UI.Button>();
                ad.AddComponent<GuiAdManual>().IsInteractionManaged = false;
                ad.SetActive(true);
                game.Run("wait 0.2");
                Assert.True(button.interactable);
            }
        }

        [Fact]
        public void BuyBackSpendsBarsAndDoublesItsPriceAndTooFewBarsOfferTheSmallPackWhoseRefusalEndsTheRun()
        {
            using (var game = GameFixture.Battlezone())
            {
                // Three bars: the first buy-back costs 2 and leaves 1.
                Store.Instance.AddCurrency(TypeOfCurrency.Hard, 3, true);
                Fall(game);
                Assert.Contains("player: health 50/100", game.Run("tap BuyBack", "show"));
                Assert.Equal(1, Store.Instance.GetHardBalance());

                // 3.5 seconds outlasts the post-revive invulnerability, so the next mob hit can
                // bring the player down again.
                game.Run("wait 3.5");
                Fall(game);
                // The price has doubled to 4 and shows in red because the balance of 1 is too low.
                Assert.Contains("Price: \"<color=#FF0000FF>4</color>\"", game.Run("show"));
                Assert.Contains("popup opened: [Popup]BuySmallPack", game.Run("tap BuyBack"));
                var printed = game.Run("tap NoThanks");
                Assert.Contains("popup opened: [Popup]GameOver", printed);
                Assert.Contains("popup closed: [Popup]SecondBreath", printed);
                // The soft balance is read after the run ends.
                var paid = Store.Instance.GetSoftBalance();
                // A 6-second wait outlasts the offer's countdown. An unchanged balance and a
                // single played session show that the run ended only once.
                Assert.Contains("no button Decline", game.Run("wait 6", "tap Decline"));
                Assert.Equal(paid, Store.Instance.GetSoftBalance());
                Assert.Equal(1, GameSystems.Statistics.GlobalStat.GetGlobalStat().Auxiliary.TotalPlayedSessions);
            }
        }

        [Fact]
        public void PremiumFromAPaidMarketPurchaseStopsBannersAndInterstitials()
        {
            // The flag is static, so it is reset in finally even if an assert fails. Tests run one
            // at a time (see GameFixture), so no other test sees it set.
            SoomlaStore.MarketPaysInTests = true;
            try
            {
                // The bars are bought through the store screen before the battle zone is entered.
                using (var game = GameFixture.Battlezone("tap Store", "wait 0.2", "toggle Hard", "tap BuyBars10"))
                {
                    Assert.Equal(10, Store.Instance.GetHardBalance());
                    Player.Instance.IsInvulnerable = true;
                    game.Run("wait 31");
                    // Same timing as the first test, but neither a banner nor an interstitial is
                    // shown.
                    Assert.DoesNotContain("ad shown", game.Run("tap Pause", "wait 2"));
                }
            }
            finally
            {
                SoomlaStore.MarketPaysInTests = false;
            }
        }
    }
}
