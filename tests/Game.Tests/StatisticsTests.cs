/*
 * Checks what a run leaves behind: the game-over figures and reward, the HUD timer and record
 * mark, the stored totals, achievement tiers and character unlocks. The Run helper plays a
 * controlled stretch and then forces a death, so one fixture can chain several runs through
 * PlayAgain. Persistence is tested by calling game.Restart and reading values back from
 * GlobalStat, the data tables and the achievement views, checking that they survive. The last test
 * checks the rules directly: how the best-times list is ordered, and a single-badge achievement.
 */
using System.IO;
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using GameSystems.Achievements;
using GameSystems.Statistics;
using SqLite;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The jobs of the run's end, the statistics, records, achievements and character unlocks.</summary>
    public class StatisticsTests
    {
        /// <summary>Plays SECONDS, killing the mobs, then dies declining the revive; gives what was printed.</summary>
        private static string Run(GameFixture game, float seconds, params TypeOfMob[] kills)
        {
            // Invulnerability keeps the player alive through the wait and the kills. It is
            // switched off again only for the forced death below.
            Player.Instance.IsInvulnerable = true;
            game.Run("wait " + seconds);
            for (int i = 0; i < kills.Length; i++)
            {
                // Each listed mob is spawned and killed at once, so this run's kill count equals
                // kills.Length.
                GameFixture.Kill(GameFixture.Spawn(kills[i], 3, i));
            }
            Player.Instance.IsInvulnerable = false;
            // Health 1 and a fresh mob end the run within the 1.5 s wait. Decline refuses the
            // revive, and show prints the game-over screen for the caller's asserts.
            Player.Instance.Health.SetValue(1);
            GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
            return game.Run("wait 1.5", "tap Decline", "show");
        }

        [Fact]
        public void AtDeathTheResultShowsTheRunAndItsMoneyAndLeadsToTheMenuOrANewRun()
        {
            using (var game = GameFixture.Battlezone())
            {
                // A short burst of fire with no hits counts shots without hits, which gives the 0%
                // accuracy below.
                game.Run("fire on", "wait 0.5", "fire off");
                var shown = Run(game, 60, TypeOfMob.Moon_1Greengo, TypeOfMob.Moon_2Mozg);
                Assert.Contains("popup opened: [Popup]GameOver", shown);
                // Sixty seconds plus the death makes the time read 01:0x, so only its start is
                // checked.
                Assert.Contains("Time: \"01:0", shown);
                Assert.Contains("Killed: \"2\"", shown);
                Assert.Contains("Bonuses: \"0\"", shown);
                Assert.Contains("Accuracy: \"0%\"", shown);
                // The soft balance started at 0, so reading 30 shows the reward was actually
                // credited. The menu's coin label must follow it.
                Assert.Contains("Reward: \"30\"", shown);
                Assert.Equal(30, Store.Instance.GetSoftBalance());
                Assert.Contains("Coins: \"30\"", game.Run("tap Menu", "show"));
                Assert.Contains("scene: L1Battlezone", game.Run("tap Play", "tap Battlezone"));
            }
        }

        [Fact]
        public void TheHudShowsTimeAndNicknameAndOnlyABetterTimeIsMarkedARecord()
        {
            using (var game = GameFixture.Battlezone())
            {
                // Frame timing makes the fractional part vary, so the time is checked only to the
                // second.
                var shown = game.Run("wait 2", "show");
                Assert.Contains("Time: \"00:02:", shown);
                Assert.Contains("Nickname: \"" + AmSettings.Instance.Nickname + "\"", shown);
                // On a first run there is no stored best time, so the running time is marked as a
                // record.
                Assert.Contains("NewRecordMark", shown);
                // This run ends after about 2 + 3 + 1.5 s, and that becomes the stored best.
                Assert.Contains("NewRecord: \"New record!\"", Run(game, 3));

                game.Run("tap PlayAgain");
                // In the second run, 2 s is still below the stored best, so no mark appears. Its
                // total of about 2 + 1 + 1.5 s does not beat the record either.
                shown = game.Run("wait 2", "show");
                Assert.Contains("Time: \"00:02:", shown);
                Assert.DoesNotContain("NewRecordMark", shown);
                Assert.DoesNotContain("NewRecord: \"New record!\"", Run(game, 1));
            }
        }

        [Fact]
        public void EachRunIsAddedToTheStoredTotalsThatARestartKeeps()
        {
            using (var game = GameFixture.Battlezone())
            {
                // The rifle is equipped first, so every kill below counts toward its
                // GetWeaponDedshotsCount.
                Player.Instance.SetWeapon(TypeOfWeapon._WeaponRifle);
                Run(game, 5, TypeOfMob.Moon_3Sponge, TypeOfMob.Moon_3Sponge, TypeOfMob.Moon_8Worm);
                game.Run("tap PlayAgain");
                Run(game, 2, TypeOfMob.Moon_3Sponge);
                // Restart makes the asserts read stored totals: 2 sessions, 3 + 1 = 4 kills, 2 + 1
                // = 3 of them Moon_3Sponge.
                game.Restart();

                var global = GlobalStat.GetGlobalStat();
                Assert.Equal(2, global.Auxiliary.TotalPlayedSessions);
                Assert.Equal(4, global.Auxiliary.TotalKilledMobs);
                Assert.Equal(3, global.GetKilledMobsCount(TypeOfMob.Moon_3Sponge));
                Assert.Equal(3, global.GetWeaponDedshotsCount(TypeOfWeapon._WeaponRifle));
                Assert.Equal(3, MobsKilledData.GetMobsKilledData(TypeOfMob.Moon_3Sponge).Count);
                Assert.Equal(3, WeaponDeadshotsData.GetWeaponDeadshotsData(TypeOfWeapon._WeaponRifle).Count);
                // The longer run lasted 5 s of waiting plus the death, which the range 5 to 6.5
                // allows for. The best-times list must hold that same maximum.
                Assert.InRange(global.Auxiliary.MaxPlayTime, 5, 6.5f);
                Assert.Equal(global.Auxiliary.MaxPlayTime, global.BestPlaytimes.Max(b => b.Playtime));
            }
        }

        [Fact]
        public void ADatabaseTheGameDoesNotShipLeavesTheSavedFileAsItWas()
        {
            using (var game = new GameFixture())
            {
                // A copy of the local database is opened under a name the game does not ship.
                // Reading its rows back shows the copy was neither replaced nor emptied.
                var saved = Path.Combine(Application.persistentDataPath, "saved.db");
                File.Copy(Path.Combine(Application.persistentDataPath, Globals.LOCAL_DB_NAME), saved);
                var db = SqDataService.Instance.GetConnection("saved.db", true);
                Assert.NotEmpty(db.Table<MobsKilledData>().ToList());
            }
        }

        [Fact]
        public void AnAchievementRisesThroughItsTiersWithTheToastAndKeepsItAfterARestart()
        {
            using (var game = GameFixture.Battlezone())
            {
                Player.Instance.IsInvulnerable = true;
                // Ten Greengo kills reach tier 1 of achievement 1. After nine there is no toast;
                // the tenth shows the Exterminator toast and badge 1.
                for (int i = 0; i < 9; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, i));
                }
                Assert.DoesNotContain("AchievementToast", game.Run("wait 0.1", "show"));
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, 10));
                Assert.Contains("Title: \"Exterminator\"", game.Run("wait 0.1", "show"));
                Assert.Equal(1, AchievUberView.GetUberView(1).UserData.Badge);
                // Fifteen more kills, 25 in all, lift the badge to 2.
                for (int i = 0; i < 15; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, i));
                }
                Assert.Equal(2, AchievUberView.GetUberView(1).UserData.Badge);
                game.Restart();
                // After the restart, the stored badge equals TypeOfBadge.Silver and the shown
                // progress reads 40%.
                Assert.Equal((int)TypeOfBadge.Silver, AchievUberView.GetUberView(1).UserData.Badge);
                Assert.Contains("Progress: \"Progress 40%\"", game.Run("show"));
            }
        }

        [Fact]
        public void GameProgressOpensACharacterWithItsPopupAndTheMenuMarksItUntilSeen()
        {
            using (var game = GameFixture.Battlezone())
            {
                Player.Instance.IsInvulnerable = true;
                // The unlock popup must not be open before the ten kills that make enough progress
                // to open a character.
                Assert.DoesNotContain("[Popup]CharacterUnlocked", game.Run("wait 0.1", "show"));
                for (int i = 0; i < 10; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, i));
                }
                Assert.Contains("popup opened: [Popup]CharacterUnlocked", game.Run("wait 0.1"));
                // Run(game, 0) ends the run at once so the menu can be reached.
                Run(game, 0);
                Assert.Contains("NewCharacter", game.Run("tap Menu", "show"));
                // Visiting Skins clears the mark, and the restart shows that the cleared state was
                // saved.
                Assert.DoesNotContain("NewCharacter", game.Run("tap Skins", "tap Close", "show"));
                game.Restart();
                Assert.DoesNotContain("NewCharacter", game.Run("show"));
            }
        }

        // ---- rules ----

        [Fact]
        public void ABetterTimeMovesTheBestTimesDownAndASimpleAchievementHasOneBadge()
        {
            using (var game = GameFixture.Battlezone())
            {
                var global = GlobalStat.GetGlobalStat();
                // Times go in out of order. The list keeps five slots, unused ones at 0, so
                // sorting descending gives 50, 40, 30, 0, 0.
                global.UpdateBestPlaytimeStat(30);
                global.UpdateBestPlaytimeStat(50);
                global.UpdateBestPlaytimeStat(40);
                Assert.Equal(new[] { 50f, 40f, 30f, 0f, 0f }, global.BestPlaytimes.Select(b => b.Playtime).OrderByDescending(t => t));

                Player.Instance.IsInvulnerable = true;
                // A 125 s run earns the single badge of achievement 2, and game progress then
                // reads 0.2.
                game.Run("wait 125");
                Assert.Equal(1, AchievUberView.GetUberView(2).UserData.Badge);
                Assert.Equal(0.2f, AchievementManager.Instance.GameProgress);
            }
        }
    }
}
