/*
 * Covers the developer tools in battle and two store widgets. The first test reads the frame-rate
 * label, spawns mobs with a key, and checks the pause screen's kill list and play time. The second
 * buys with bars and checks that the lock tile disappears and that the offer credits its coins at
 * once.
 */
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The developer tools and the store widgets that came in with the rest of the tree.</summary>
    public class ToolsTests
    {
        [Fact]
        public void TheDeveloperToolsShowTheFrameRateTheRunsStatisticsAndSpawnOnTheirKey()
        {
            using (var game = GameFixture.Battlezone())
            {
                Player.Instance.IsInvulnerable = true;
                Assert.Contains("Fps: \"50:50:50\"", game.Run("wait 11", "show"));
                // The G key spawns mobs. Five are expected, and the pause statistics list
                // Moon_1Greengo with 5.
                game.Run("key G", "wait 0.3");
                Assert.Equal(5, Object.FindObjectsOfType<MobComponent>().Length);
                var shown = game.Run("tap Pause", "show");
                Assert.Contains("Moon_1Greengo  5", shown);
                Assert.Contains("TIME PLAYED: 11", shown);
                Assert.Matches("Tips\\s+Tip(Move|Loot): ", shown);
                // Of the 5.2 s waited after Return, only 2 s are added to the play time, taking it
                // from 11 to 13.
                Assert.Contains("TIME PLAYED: 13", game.Run("tap Return", "wait 3.2", "wait 2", "tap Pause", "show"));
                // The V key reloads the battle scene.
                Assert.Contains("scene: L1Battlezone", game.Run("tap Return", "wait 3.2", "key V"));
            }
        }

        [Fact]
        public void TheStoreSellsThePackOnOfferAtOnceAndUnlocksTheLifetimeTile()
        {
            using (var game = new GameFixture())
            {
                Store.Instance.AddCurrency(TypeOfCurrency.Hard, 40, true);
                var shown = game.Run("tap Store", "wait 0.2", "show");
                Assert.Contains("Lock <Lock>", shown);
                game.Run("tap Bazooka", "tap BuyBazooka");
                Assert.DoesNotContain("Lock <Lock>", game.Run("show"));

                shown = game.Run("toggle Soft", "wait 0.2", "show");
                Assert.Contains("OfferAmount: \"500\"", shown);
                Assert.Contains("OfferCost: \"8\"", shown);
                game.Run("tap BuyOffer");
                // 40 bars minus the bazooka and the 8-bar offer leave 2, and the 500 coins are
                // credited immediately.
                Assert.Equal(500, Store.Instance.GetSoftBalance());
                Assert.Equal(2, Store.Instance.GetHardBalance());
            }
        }
    }
}
