/*
 * Plays the map and the missions through typed commands and direct calls on the game's singletons:
 * the lock state on the map, the tasks of each mission kind, winning and losing, the reward and
 * its save, the rate dialog and the debug buttons. Mission builds a fixture with every mission
 * open, the named one running and the timed spawner removed, so only mobs the test spawns take
 * part. Walk turns a target point into a move, a wait and a stop. Kills, damage and completion are
 * often forced through component calls, then checked on the printed screen and popups.
 */
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The jobs of the map and the missions, through the typed commands.</summary>
    public class MissionTests
    {
        /// <summary>Opens every mission, then starts the named one ("L2M3") from the map; the timed spawner is gone.</summary>
        private static GameFixture Mission(string name, bool invulnerable = true, params string[] before)
        {
            // The commands in before run first, on the main menu, so a setting such as autoaim is
            // already in force when the mission loads.
            var game = new GameFixture();
            game.Run(before);
            // For each entry, i - 1 runs over the indexes 0 to Length - 2 in the location named by
            // its first element: an entry of four elements unlocks missions 0, 1 and 2.
            foreach (var location in Host.MissionManagerPrefab.Locations)
            {
                for (int i = 1; i < location.Length; i++)
                {
                    MissionManager.Instance.GetMissionInfo(location[0], i - 1).Unlock();
                }
            }
            Assert.Contains("scene: " + name, game.Run("tap Play", "tap Missions", "tap " + name));
            // Without the timed spawner, no random mob can change counts, health or the outcome
            // during the test.
            Object.Destroy(Object.FindObjectOfType<MobSpawnerObject>());
            // The player is invulnerable by default, so a stray hit cannot end the mission with a
            // lose popup; the losing test passes false.
            Player.Instance.IsInvulnerable = invulnerable;
            return game;
        }

        private static string Walk(GameFixture game, Vector2 to)
        {
            // The way is measured from where the player stands now, so successive Walk calls chain
            // from point to point.
            var from = (Vector2)Player.Instance.transform.position;
            // The move takes the unit direction and the wait takes length / 2 seconds: a way of
            // (3, 4) sends move 0.6 0.8 and then wait 2.5, and move 0 0 stops the player there.
            // The invariant culture keeps a dot as the decimal sign whatever the machine's locale.
            var way = to - from;
            // The Human skin walks 2 units a second.
            return game.Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "move {0} {1}", way.normalized.x, way.normalized.y),
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "wait {0}", way.magnitude / 2), "move 0 0");
        }

        [Fact]
        public void TheMapShowsTheLockStateAndOnlyTheFirstMissionStartsOnAFreshGame()
        {
            using (var game = new GameFixture())
            {
                // On a fresh game only L1M1 is interactable; every other mission prints as not
                // interactable.
                var shown = game.Run("tap Play", "tap Missions", "show");
                Assert.Contains("L1M1 [button]", shown);
                Assert.Contains("L1M2 [button, not interactable]", shown);
                Assert.Contains("L2M4 [button, not interactable]", shown);
                // A tap on a button that is not interactable is refused with a no-button line.
                Assert.Contains("no button L1M2", game.Run("tap L1M2"));
                Assert.Contains("scene: L1M1", game.Run("tap L1M1"));
            }
        }

        [Fact]
        public void AMissionShowsItsTaskAndOnItsFirstPlayTheHintButNotAfterItIsWon()
        {
            using (var game = Mission("L1M2"))
            {
                // L1M2 is a collect task with two items; its first play shows the hint text and
                // the pointer.
                var shown = game.Run("show");
                Assert.Contains("TaskDescription: \"Collect the items\"", shown);
                Assert.Contains("TaskProgress: \"0 / 2\"", shown);
                Assert.Contains("Text: \"Pick up the item\"", shown);
                Assert.Contains("HintPointer", shown);
                // Help must run without printing an error.
                Assert.DoesNotContain("error", game.Run("tap Help"));
                // Won, the mission is played again from the map.
                game.Run("tap CompleteMission", "tap Map", "tap L1M2");
                // After CompleteMission the mission counts as won, so the replay from the map
                // keeps the task but drops the hint pointer.
                shown = game.Run("show");
                Assert.Contains("TaskDescription: \"Collect the items\"", shown);
                Assert.DoesNotContain("HintPointer", shown);
            }
        }

        [Fact]
        public void KillTasksCountTheKillsAndTheirKindAndBossesDieForTheirs()
        {
            using (var game = Mission("L1M1"))
            {
                // Mozg kills count towards the five kills of L1M1 too: four of them give 4 / 5.
                for (int i = 0; i < 4; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_2Mozg, 3, i));
                }
                Assert.Contains("TaskProgress: \"4 / 5\"", game.Run("show"));
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, 5));
                // The fifth kill completes the task, and the win popup is printed after a short
                // wait.
                Assert.Contains("popup opened: [Popup]MissionWinPopup", game.Run("wait 0.1"));
                // The additional task (three Greengos) was not done: progress 1.
                Assert.Equal(1, MissionManager.Instance.GetMissionInfo("L1", 0).Progress);
            }
            using (var game = Mission("L2M1"))
            {
                // L2M1 is a boss task whose progress moves with the boss's damage: a hit of 150
                // shows 50 / 100, and killing the boss wins.
                var boss = Object.FindObjectOfType<BossMobComponent>();
                float hit = 150;
                boss.LifeModule.ReceiveDamage(boss.DamageModule, ref hit);
                Assert.Contains("TaskProgress: \"50 / 100\"", game.Run("show"));
                GameFixture.Kill(boss);
                Assert.Contains("popup opened: [Popup]MissionWinPopup", game.Run("wait 0.1"));
            }
        }

        [Fact]
        public void ItemsAreCarriedToTheTargetAndTheNestsFallToTheBullets()
        {
            using (var game = Mission("L1M2"))
            {
                // Walking to (3, 2) reaches the first item, which then prints as carried; (0, -3)
                // is where items are delivered.
                Walk(game, new Vector2(3, 2));
                Assert.Contains("object: Item at (3.0", game.Run("show"));
                Assert.Contains(", carried", game.Run("show"));
                Walk(game, new Vector2(0, -3));
                Assert.Contains("TaskProgress: \"1 / 2\"", game.Run("show"));
                // The second item lies at (-3, 2); bringing it to the target completes 2 / 2 and
                // wins.
                Walk(game, new Vector2(-3, 2));
                Assert.Contains("popup opened: [Popup]MissionWinPopup", Walk(game, new Vector2(0, -3)));
            }
            // With autoaim on, fire on aims the shots at the nests without any aim command; forty
            // seconds of fire bring down both nests.
            using (var game = Mission("L1M3", true, "tap Settings", "toggle Autoaim", "tap Close"))
            {
                Assert.Contains("object: Nest at (5, 4), health 100", game.Run("show"));
                Assert.Contains("popup opened: [Popup]MissionWinPopup", game.Run("fire on", "wait 40"));
                Assert.Contains("TaskProgress: \"2 / 2\"", game.Run("show"));
            }
        }

        [Fact]
        public void StayingAliveProtectingAndRecoveringRunOutTheirTimeOrHealth()
        {
            using (var game = Mission("L2M2"))
            {
                // L2M2 shows a countdown that starts just under thirty seconds and drops by ten in
                // ten seconds of play; it wins just after thirty.
                Assert.Contains("TaskProgress: \"00:29:", game.Run("show"));
                Assert.Contains("TaskProgress: \"00:19:", game.Run("wait 10", "show"));
                Assert.Contains("popup opened: [Popup]MissionWinPopup", game.Run("wait 20.2"));
            }
            using (var game = Mission("L2M2"))
            {
                // Started again, the count restarts and runs at one speed.
                Object.FindObjectOfType<StayAliveTask>().Initialize();
                // A second Initialize must not start a second count: after ten seconds the clock
                // still shows 00:19, not 00:09.
                Assert.Contains("TaskProgress: \"00:19:", game.Run("wait 10", "show"));
            }
            using (var game = Mission("L2M3"))
            {
                // L2M3 is a protect task: the protected object lasting thirty seconds wins.
                Assert.Contains("popup opened: [Popup]MissionWinPopup", game.Run("wait 30.2"));
            }
            using (var game = Mission("L2M3"))
            {
                var mob = GameFixture.Spawn(TypeOfMob.Moon_8Worm, 6, 0);
                var target = Object.FindObjectOfType<ProtectedObject>();
                // Hits of 60 are dealt with the worm's damage module until the protected object
                // dies; ReceiveDamage may change hit through ref, so it is reset for each pass.
                for (float hit = 60; target.IsAlive; hit = 60)
                {
                    target.ReceiveDamage(mob.DamageModule, ref hit);
                }
                // The death of the protected object loses the mission.
                Assert.Contains("popup opened: [Popup]MissionLosePopup", game.Run("wait 0.1"));
            }
            using (var game = Mission("L2M4"))
            {
                // L2M4 is won by reaching (4, 0) and staying there; the outputs of the walk and
                // the wait are joined because the popup may be printed during either.
                Assert.Contains("popup opened: [Popup]MissionWinPopup", Walk(game, new Vector2(4, 0)) + game.Run("wait 5"));
            }
        }

        [Fact]
        public void WinningPaysTheRewardAndOpensTheNextMissionForGood()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Play", "tap Missions", "tap L1M1");
                // CompleteMission wins at once; the reward of 150 coins is both printed and added
                // to the soft balance.
                var shown = game.Run("tap CompleteMission", "show");
                Assert.Contains("popup opened: [Popup]MissionWinPopup", shown);
                Assert.Contains("Reward: \"150\"", shown);
                Assert.Equal(150, Store.Instance.GetSoftBalance());
                // The win popup pauses the game: the time scale stays 0, no other popup opens
                // during thirty seconds, and the reward count of the first mission reads 15.
                Assert.DoesNotContain("popup opened", game.Run("wait 30"));
                Assert.Equal(0, Time.timeScale);
                Assert.Equal(15, MissionManager.Instance.GetMissionInfo("L1", 0).GetRewardCount());
                Assert.Contains("L1M2 [button]", game.Run("tap Map", "show"));
                // The opened L1M2 and the 150 coins come back from the save after a restart.
                game.Restart();
                Assert.Contains("L1M2 [button]", game.Run("tap Play", "tap Missions", "show"));
                Assert.Contains("Coins: \"150\"", game.Run("tap Menu", "show"));
            }
        }

        [Fact]
        public void ASaveWithNoMissionOpenOrTheLastMissionWonLoadsOnTheNextStart()
        {
            using (var game = new GameFixture())
            {
                // A save written before the first mission was opened.
                MissionManager.Instance.GetMissionInfo("L1", 0).Progress = -1;
                // Save writes the -1 as it stands; the load after the restart must still leave
                // L1M1 open.
                MissionManager.Instance.Save();
                game.Restart();
                Assert.Contains("L1M1 [button]", game.Run("tap Play", "tap Missions", "show"));
                // The last mission of the map won.
                MissionManager.Instance.SetMissionProgress(MissionManager.Instance.GetMissionInfo("L2", 3), 1);
                // L2M4, the last mission, stays startable from the map after it has been won and
                // reloaded.
                game.Restart();
                Assert.Contains("scene: L2M4", game.Run("tap Play", "tap Missions", "tap L2M4"));
            }
        }

        [Fact]
        public void LosingShowsTheLosePopupWhoseButtonsReloadOrGoToTheMap()
        {
            using (var game = Mission("L1M1", false))
            {
                // With one health point and invulnerability off, a Greengo placed 1.5 units away
                // kills the player within 1.5 seconds; after Decline, the lose popup shows.
                Player.Instance.Health.SetValue(1);
                GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
                Assert.Contains("popup opened: [Popup]MissionLosePopup", game.Run("wait 1.5", "tap Decline"));
                // Reload starts L1M1 over; the player is put back at one health point and made
                // vulnerable again, since Mission set these only for the first load.
                Assert.Contains("scene: L1M1", game.Run("tap Reload"));
                Player.Instance.IsInvulnerable = false;
                Player.Instance.Health.SetValue(1);
                GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
                // The second loss leaves through the Map button instead.
                Assert.Contains("scene: Map", game.Run("wait 1.5", "tap Decline", "tap Map"));
            }
        }

        [Fact]
        public void TheRateDialogComesAfterTheMissionsAndPaysOnceWithTheStorePage()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Play", "tap Missions", "tap L1M1", "tap CompleteMission");
                // After the first win, the rate dialog opens about two seconds after the player is
                // back on the map.
                Assert.Contains("popup opened: [Popup]RateThisApp", game.Run("tap Map", "wait 2.1"));
                // Rate prints the app's store page address and pays one unit of hard currency.
                var printed = game.Run("tap Rate");
                Assert.Contains("url: https://play.google.com/store/apps/details?id=", printed);
                Assert.Equal(1, Store.Instance.GetHardBalance());
                game.Run("tap L1M2", "tap CompleteMission", "tap Map", "tap L1M3", "tap CompleteMission");
                // The dialog does not show again after the next two wins.
                Assert.DoesNotContain("[Popup]RateThisApp", game.Run("tap Map", "wait 2.1"));
            }
        }

        [Fact]
        public void TheDebugButtonsClearOrUnlockTheLocationsMissions()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Play", "tap Missions");
                // They hide themselves at start: a developer's tap.
                Host.ScreenText.All().Select(g => g.GetComponent<MissionManagerUnlocker>()).Single(b => b != null).GetComponent<Button>().onClick.Invoke();
                Assert.Contains("L1M3 [button]", game.Run("wait 0.1", "show"));
                // Clearing resets the location to a fresh game: only L1M1 stays interactable.
                Host.ScreenText.All().Select(g => g.GetComponent<MissionManagerClear>()).Single(b => b != null).GetComponent<Button>().onClick.Invoke();
                var shown = game.Run("wait 0.1", "show");
                Assert.Contains("L1M1 [button]", shown);
                Assert.Contains("L1M2 [button, not interactable]", shown);
            }
        }
    }
}
