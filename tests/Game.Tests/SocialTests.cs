/*
 * Drives the sharing, leaderboard and studio-link flows through GameFixture's typed commands, then
 * checks the printed log lines and popups. The share tests start from Result, which plays a short
 * battle until the game-over window is open, so each one begins at the same screen. Together they
 * cover the timing of login, upload, timeout and cancel. A login allowed in time posts once. A
 * cancelled or late login posts nothing. Cancelling the connection also prevents the fail popup.
 * Every fixture is disposed through using.
 */
using Altevel;
using GameSystems.Achievements;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of sharing a run, the world records and the studio's links, through the typed commands.</summary>
    public class SocialTests
    {
        /// <summary>A short run that ends declining the revive: the result window is open.</summary>
        private static GameFixture Result()
        {
            var game = GameFixture.Battlezone();
            // With health at 1, the spawned mob's attack ends the run, and the test counts on that
            // happening within the 1.5 s wait.
            Player.Instance.Health.SetValue(1);
            GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
            // Decline refuses the revive. Asserting GameOver here makes a caller fail at once if
            // the run did not end, rather than later on a missing Share button.
            Assert.Contains("popup opened: [Popup]GameOver", game.Run("wait 1.5", "tap Decline"));
            return game;
        }

        [Fact]
        public void SharingTheRunLogsInUploadsAndPostsTheScreenshotAndUnlocksItsAchievement()
        {
            using (var game = Result())
            {
                // The login popup must come up before any post is attempted.
                Assert.Contains("popup opened: [Popup]VkLogin", game.Run("tap Share", "tap ShareVk"));
                // The 3 s wait gives the upload and post time to finish. The expected line carries
                // the fixed hashtags and an attached photo reference.
                var printed = game.Run("tap VkAllow", "wait 3");
                Assert.Contains("log: vk: wall post 1 by 1: #Altevel #AlienMassacre [photo1_1]", printed);
                Assert.Contains("popup opened: [Popup]ShareDone", printed);
                // One share alone lifts the ShareScreenshot achievement to badge 1.
                Assert.Equal(1, AchievUberView.GetUberView((int)AchievementType.ShareScreenshot).UserData.Badge);
            }
        }

        [Fact]
        public void ACancelledLogInPostsNothingAndTheStepTimesOutIntoTheFailPopup()
        {
            using (var game = Result())
            {
                game.Run("tap Share", "tap ShareVk", "tap VkCancel");
                // Waiting 21 s lets the pending share step time out, so the cancelled login ends
                // in ShareFailed instead of waiting forever.
                var printed = game.Run("wait 21");
                Assert.DoesNotContain("vk: wall post", printed);
                Assert.Contains("popup opened: [Popup]ShareFailed", printed);
                // Repeat restarts the flow from the login popup, and allowing it this time
                // succeeds, so a failed attempt leaves nothing behind that blocks the next one.
                Assert.Contains("popup opened: [Popup]VkLogin", game.Run("tap Repeat"));
                Assert.Contains("popup opened: [Popup]ShareDone", game.Run("tap VkAllow", "wait 3"));
            }
        }

        [Fact]
        public void ALogInAfterTheTimeoutPostsNothingAndReportsNoSuccess()
        {
            using (var game = Result())
            {
                // Here the timeout fires while the login is still pending, so the allow that
                // follows must be ignored and produce neither a post nor ShareDone.
                Assert.Contains("popup opened: [Popup]ShareFailed", game.Run("tap Share", "tap ShareVk", "wait 21"));
                var printed = game.Run("tap VkAllow", "wait 3");
                Assert.DoesNotContain("vk: wall post", printed);
                Assert.DoesNotContain("popup opened: [Popup]ShareDone", printed);
            }
        }

        [Fact]
        public void CancellingTheConnectionStopsThePostAndNoFailFollows()
        {
            using (var game = Result())
            {
                // Cancel on the Connecting popup comes before the login is allowed. The 21 s wait
                // then checks that the aborted attempt's timeout does not still raise ShareFailed.
                var printed = game.Run("tap Share", "tap ShareVk", "tap Cancel", "tap VkAllow", "wait 21");
                Assert.Contains("popup closed: [Popup]Connecting", printed);
                Assert.DoesNotContain("vk: wall post", printed);
                Assert.DoesNotContain("popup opened: [Popup]ShareFailed", printed);
            }
        }

        [Fact]
        public void TheEndOfARunReportsItsTimeAndWorldRecordsShowsTheLeaderboard()
        {
            using (var game = Result())
            {
                // The leaderboard gets the play time in whole milliseconds, truncated by the cast.
                // For example, 1.5 s gives 1500.
                var time = (long)(GameStatManager.Instance.SessionStatistic.PlayTime * 1000f);
                Assert.Contains("log: leaderboard world_records: " + time, game.Run("tap Menu", "tap WorldRecords"));
            }
        }

        [Fact]
        public void TheStudiosLinksOpenTheirAddressesAndOurGamesStepsThroughItsGames()
        {
            // Only the menu is needed, so this test uses a plain fixture instead of a battle.
            using (var game = new GameFixture())
            {
                // Our Games cycles through three entries and wraps back to the first after the
                // last. The last entry opens a developer page rather than an app page.
                Assert.Contains("Game <com.studio.zombierun>", game.Run("tap OurGames", "show"));
                Assert.Contains("Game <com.studio.spacetanks>", game.Run("tap Next", "show"));
                Assert.Contains("url: https://play.google.com/store/apps/details?id=com.studio.spacetanks", game.Run("tap OpenGame"));
                Assert.Contains("Game <DefaultCompany>", game.Run("tap Next", "show"));
                Assert.Contains("url: https://play.google.com/store/apps/developer?id=DefaultCompany", game.Run("tap OpenGame"));
                Assert.Contains("Game <com.studio.zombierun>", game.Run("tap Next", "show"));
                // Close returns to the menu before the About Us popup opens.
                game.Run("tap Close");

                Assert.Contains("url: https://facebook.example/studio-profile", game.Run("tap AboutUs", "tap Facebook"));
                Assert.Contains("url: https://play.google.com/store/apps/details?id=com.Company.ProductName", game.Run("tap RateUs"));
                game.Run("tap Close");
                // PlayServices opens its own popup, whose install button leads to the store page
                // of the services package.
                Assert.Contains("url: https://play.google.com/store/apps/details?id=com.google.android.gms", game.Run("tap PlayServices", "tap InstallPlayServices"));
            }
        }
    }
}
