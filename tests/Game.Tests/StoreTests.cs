/*
 * Exercises the store through the menu, the store screen, the weapon shop and the skin screen,
 * checking printed labels against balances changed directly on Store.Instance. Balances are seeded
 * with AddSoft and AddCurrency before a screen opens, and the tests then follow how taps move
 * coins, bars and item counts. One test reads the Store's private ItemPurchased field by
 * reflection, together with the public store events, to check that no destroyed Unity object stays
 * subscribed after the menu is left. A real-money purchase is expected to report unpaid and grant
 * nothing.
 */
using System;
using System.Reflection;
using Altevel;
using Altevel.AlienMassacreStore;
using Lean;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The jobs of the store (currencies, goods, weapon shop, skins, premium) through the typed commands.</summary>
    public class StoreTests
    {
        /// <summary>
        /// Rich-text colour tag wrapped around a price the player cannot afford. Expected labels
        /// are built from it.
        /// </summary>
        private const string Red = "<color=#FF0000FF>";

        [Fact]
        public void TheMenuShowsBothBalancesAndFollowsEveryChange()
        {
            using (var game = new GameFixture())
            {
                var screen = game.Run("show");
                Assert.Contains("Coins: \"0\"", screen);
                Assert.Contains("Bars: \"0\"", screen);
                Store.Instance.AddSoft(250, true);
                // Each change is followed by a fresh show, so the labels are checked after the
                // balance change has reached the menu.
                Store.Instance.AddCurrency(TypeOfCurrency.Hard, 4, true);
                screen = game.Run("show");
                Assert.Contains("Coins: \"250\"", screen);
                Assert.Contains("Bars: \"4\"", screen);
                Store.Instance.SpendHard(1, true);
                Assert.Contains("Bars: \"3\"", game.Run("show"));
            }
        }

        [Fact]
        public void LeavingTheMenuLeavesNoDestroyedWidgetOnTheStoreEvents()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Store", "wait 0.2", "tap Close", "tap Play", "tap Battlezone", "tap Pause", "tap Menu");
                // ItemPurchased is a private instance field, so it is read by reflection and cast
                // to Delegate alongside the two public events.
                var purchased = typeof(Store).GetField("ItemPurchased", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Store.Instance);
                foreach (var handlers in new Delegate[] { StoreEvents.OnGoodBalanceChanged, StoreEvents.OnCurrencyBalanceChanged, (Delegate)purchased })
                {
                    // A destroyed Unity object converts to false, so !o finds handlers whose
                    // widget is gone. Any such handler fails the test.
                    Assert.DoesNotContain(handlers.GetInvocationList(), d => d.Target is Object o && !o);
                }
            }
        }

        [Fact]
        public void TheStoreShowsNamePriceAndCountWithAnUnaffordablePriceInRed()
        {
            using (var game = new GameFixture())
            {
                Store.Instance.AddSoft(30, true);
                var screen = game.Run("tap Store", "wait 0.2", "show");
                Assert.Contains("Stuff [toggle on]", screen);
                Assert.Contains("Name: \"Medkit\"", screen);
                Assert.Contains("Price: \"20\"", screen);
                // With 30 coins, the 20 price prints plain and the 50 price prints in red.
                Assert.Contains("Price: \"" + Red + "50</color>\"", screen);
                Assert.Contains("Count: \"x0\"", screen);
                screen = game.Run("toggle Soft", "show");
                Assert.Contains("Name: \"100 coins\"", screen);
                Assert.Contains("PackCount: \"+100\"", screen);
            }
        }

        [Fact]
        public void BuyingAGoodMovesTheBalanceAndTooLittleOpensThePopupWhereHardPaysByConversion()
        {
            using (var game = new GameFixture())
            {
                Store.Instance.AddSoft(60, true);
                Store.Instance.AddCurrency(TypeOfCurrency.Hard, 3, true);
                game.Run("tap Store", "wait 0.2");
                // Starting from 60 coins and 3 bars, the two buys leave 10 coins and 1 bar: 50
                // coins for the pack and 2 bars for the grenade. The count reads x3.
                var screen = game.Run("tap BuyMedkitPack", "tap BuyGrenade", "show");
                Assert.Contains("Coins: \"10\"", screen);
                Assert.Contains("Bars: \"1\"", screen);
                Assert.Contains("Count: \"x3\"", screen);
                Assert.Contains("popup opened: [Popup]NotEnoughSoft", game.Run("tap BuyMedkitPack"));
                // After Convert the last bar is gone, the coins read 60 and the count reads x6, so
                // the second pack was paid for through the conversion.
                screen = game.Run("tap Convert", "show");
                Assert.Contains("Bars: \"0\"", screen);
                Assert.Contains("Coins: \"60\"", screen);
                Assert.Contains("Count: \"x6\"", screen);
                // With no bars left, the grenade opens the hard-currency popup instead.
                Assert.Contains("popup opened: [Popup]NotEnoughHard", game.Run("tap BuyGrenade"));
            }
        }

        [Fact]
        public void ARealMoneyPurchaseAnswersUnpaidAndGivesNothing()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Store", "wait 0.2", "toggle Hard");
                // The market answers unpaid, so neither the bars nor the premium flag change. The
                // flag is checked both in the provider and in the encrypted prefs.
                var screen = game.Run("tap BuyBars10", "show");
                Assert.Contains("market purchase bars_10: unpaid", screen);
                Assert.Contains("Bars: \"0\"", screen);
                Assert.False(PremiumProvider.Instance.IsPremium);
                Assert.False(EncryptedPrefs.GetValue("IsPremium", false));
            }
        }

        [Fact]
        public void TheWeaponShopLocksWeaponsOfLaterLocationsAndSellsOpenOnes()
        {
            using (var game = new GameFixture())
            {
                Store.Instance.AddSoft(300, true);
                var screen = game.Run("tap Weapons", "wait 0.5", "show");
                // The regex ties the locker text to the Bazooka button, so the lock is checked on
                // that weapon.
                Assert.Matches("Bazooka \\[button\\]\\s+LocationLocker: \"Opens in a later location\"", screen);
                Assert.False(Store.Instance.IsWeaponOpened(TypeOfWeapon._WeaponRifle));
                // With 300 coins, the rifle is bought with a single tap.
                Assert.Contains("purchase: _WeaponRifle", game.Run("tap Rifle"));
                Assert.True(Store.Instance.IsWeaponOpened(TypeOfWeapon._WeaponRifle));
                Assert.Contains("Owned: \"owned\"", game.Run("show"));
            }
        }

        [Fact]
        public void ALockedSkinShowsItsStatsAndPriceBlocksPlayAndOnceBoughtIsWornInTheBattleZone()
        {
            using (var game = new GameFixture())
            {
                var screen = game.Run("tap Skins", "toggle Astro", "wait 0.5", "show");
                // The expected name comes from the localization lookup, so the test holds in any
                // language.
                Assert.Contains("SkinName: \"" + LeanLocalization.GetTranslationText("_CharAstro") + "\"", screen);
                Assert.Contains("Health [bar 1]", screen);
                Assert.Contains("Amount: \"" + Red + "1000</color>\"", screen);
                Assert.Contains("Play [button, not interactable]", screen);
                // 1000 coins exactly cover the price shown in red above.
                Store.Instance.AddSoft(1000, true);
                game.Run("tap BuySkin");
                Assert.True(SkinManager.Instance.IsSkinOpened(ESkinType._CharAstro));
                Assert.Contains("Play [button]", game.Run("show"));
                game.Run("tap Close", "tap Play", "tap Battlezone", "wait 0.2");
                // The skin object's name starts with the enum name, which shows that the bought
                // skin is the one worn.
                Assert.StartsWith(ESkinType._CharAstro.ToString(), Object.FindObjectOfType<Player>().SkinComp.name);
            }
        }
    }
}
