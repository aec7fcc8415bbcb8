/*
 * Checks drops, pickups, timed bonuses, perks and the nest and robot mobs. The tests spawn and
 * kill mobs, place pickups, and read the printed show output and the live objects. Most start from
 * the local Battlezone, which adds invulnerability to GameFixture.Battlezone, so only the mobs and
 * pickups a test makes are present and the player is not hurt. Tests that need spawners or damage
 * start their own fixture. Group finds a drop group by name. The tests and DropOnPlayer change
 * that group's chance or loot list in place for the current game.
 */
using System.Collections.Generic;
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The jobs of loot, bonuses, perks and the other mob and spawner kinds, through the typed commands.</summary>
    public class LootTests
    {
        /// <summary>
        /// Invulnerability keeps mob hits from opening the revive offer in the middle of a check.
        /// </summary>
        private static GameFixture Battlezone()
        {
            var game = GameFixture.Battlezone();
            Player.Instance.IsInvulnerable = true;
            return game;
        }

        private static LootProbabilityGroup Group(string name)
        {
            // Single throws when no group or more than one group has the name.
            return DropManagerGrouped.Instance.Groups.Single(g => g.name == name);
        }

        /// <summary>The pickup of that name dropped under the player, as a drop manager places it.</summary>
        private static void DropOnPlayer(GameFixture game, string loot)
        {
            // The prefab is looked up in the BonusLoot group by object name. The copy is activated
            // in case the stored object is inactive.
            var prefab = Group("BonusLoot").LootCollection.Single(l => l.gameObject.name == loot).gameObject;
            Object.Instantiate(prefab, Player.Instance.transform.position, Quaternion.identity).SetActive(true);
            // A short wait lets the player pick up the pickup before the caller checks.
            game.Run("wait 0.1");
        }

        [Fact]
        public void AKilledMobDropsLootByTheGroupChanceAndWalkingOverItPicksItUp()
        {
            using (var game = Battlezone())
            {
                // With a chance of 0, a kill drops nothing.
                Group("BonusLoot").Probability = 0;
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, 0));
                Assert.DoesNotContain("loot:", game.Run("wait 0.1", "show"));

                Group("BonusLoot").Probability = 1;
                // Only LootSpeed is left in the group, so a drop with chance 1 can only be that
                // pickup.
                Group("BonusLoot").LootCollection.RemoveAll(l => l.gameObject.name != "LootSpeed");
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, 0.5f));
                // The loot appears where the mob died.
                Assert.Contains("loot: LootSpeed at (3, 0.5)", game.Run("wait 0.1", "show"));

                // 1.5 seconds to the right at speed 2 covers about 3 units, which reaches the loot
                // at x = 3.
                var shown = game.Run("move 1 0", "wait 1.5", "move 0 0", "show");
                Assert.DoesNotContain("loot:", shown);
                Assert.Contains("bonus: Speed <BonusSpeed>", shown);
            }
        }

        [Fact]
        public void AStatBonusShowsItsDrainingBarAndChangesThePlayerUntilItsEnd()
        {
            using (var game = Battlezone())
            {
                Assert.Contains("stats: speed 2, damage 1, fire rate 3", game.Run("show"));
                DropOnPlayer(game, "LootFireRate");
                // At 5 seconds the fire rate is doubled from 3 to 6 and the bar is half drained,
                // so the bonus lasts about 10 seconds. At 10.5 seconds it has ended.
                var shown = game.Run("wait 4.9", "show");
                Assert.Contains("stats: speed 2, damage 1, fire rate 6", shown);
                Assert.Contains("bonus: FireRate <BonusFireRate>, bar 0.5", shown);
                shown = game.Run("wait 5.5", "show");
                Assert.Contains("stats: speed 2, damage 1, fire rate 3", shown);
                Assert.DoesNotContain("bonus:", shown);
            }
        }

        [Fact]
        public void PenetrationInvulnerabilityAndTheShieldLastTheirTimeAndEnd()
        {
            using (var game = Battlezone())
            {
                // Invulnerability is turned off here so the one checked below comes only from the
                // bonus.
                Player.Instance.IsInvulnerable = false;
                DropOnPlayer(game, "LootPenetration");
                DropOnPlayer(game, "LootInvulnerability");
                // The mob is spawned before the shield is picked up, so the shield's push moves it
                // past x = 1.5.
                var mob = GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 1.5f, 0);
                DropOnPlayer(game, "LootSuperShield");
                var shown = game.Run("show");
                Assert.Contains("invulnerable, penetrating bullets", shown);
                Assert.Contains("bonus: SuperShield", shown);
                Assert.True(mob.Position.x > 1.5f, "the shield pushes the mob away");

                // Invulnerability is over within 3 seconds, while penetration lasts until
                // somewhere before 10.5.
                shown = game.Run("wait 3", "show");
                Assert.DoesNotContain("invulnerable", shown);
                Assert.Contains("penetrating bullets", shown);
                shown = game.Run("wait 7.5", "show");
                Assert.DoesNotContain("penetrating bullets", shown);
                Assert.DoesNotContain("bonus:", shown);
            }
        }

        [Fact]
        public void NapalmBlowsUpTheMobsAroundTheView()
        {
            using (var game = Battlezone())
            {
                var killed = new List<MobComponent>();
                MobEventListener.Instance.Killed += (listener, mob, dealer) => killed.Add(mob);
                for (int i = 0; i < 10; i++)
                {
                    // Ten mobs in a row from x = -4 to 5 at y = 2.
                    GameFixture.Spawn(TypeOfMob.Moon_1Greengo, -4 + i, 2);
                }
                DropOnPlayer(game, "LootNapalm");
                game.Run("wait 3");
                // Only at least one kill is required, not all ten.
                Assert.NotEmpty(killed);
            }
        }

        [Fact]
        public void AWeaponPickupAndTheSpecialDropperSwitchThePlayersWeapon()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Play", "tap Battlezone");
                // Without the rifle owned, no rifle pickup appears within 16 seconds.
                Assert.DoesNotContain("loot: Loot_WeaponRifle", game.Run("wait 16", "show"));
            }
            using (var game = new GameFixture())
            {
                // The rifle is given in the store before the run, which lets the special dropper
                // place its pickup.
                StoreInfo.GetItemByItemId(Store.Instance.GetWeaponMarketId(TypeOfWeapon._WeaponRifle)).Give(1);
                game.Run("tap Play", "tap Battlezone");
                Player.Instance.IsInvulnerable = true;
                Assert.Contains("loot: Loot_WeaponRifle at (2, 2)", game.Run("wait 16", "show"));
                // Moving diagonally at speed 2 for 1.4 seconds covers about 2.8 units, about 2 in
                // each of x and y, which reaches the pickup at (2, 2).
                Assert.Contains("weapon _WeaponRifle", game.Run("move 0.7 0.7", "wait 1.4", "move 0 0", "show"));
            }
        }

        [Fact]
        public void KillsGiveExperienceAndAPerkOfferPausesUntilOneIsChosen()
        {
            using (var game = Battlezone())
            {
                // Four worm kills are not enough experience for a perk offer. The fifth kill opens
                // it.
                for (int i = 0; i < 4; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_8Worm, 3, i));
                }
                Assert.DoesNotContain("popup opened: [Popup]Perks", game.Run("wait 0.1"));
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_8Worm, 3, 5));
                var shown = game.Run("wait 0.1", "show");
                Assert.Contains("popup opened: [Popup]Perks", shown);
                Assert.Equal(0, Time.timeScale);

                // After choosing, a countdown like the pause screen's runs before time resumes.
                Assert.DoesNotContain("PerkButton", game.Run("tap Perk1", "wait 3.1", "show"));
                Assert.Equal(1, Time.timeScale);
                var perk = Player.Instance.Perks.Cast<Perk>().Single();
                Assert.Equal(1, perk.ActivationCount);
                // One activation of the perk adds 0.1 to its stat's coefficient.
                Assert.Equal(0.1f, Player.Instance.Parameters.Single(p => p.StatType == perk.Stat).AdditionalCoef, 3);
            }
        }

        [Fact]
        public void TheSpawnerOfSpawnersPlacesNestsThatBringTheirMobsAndARobotRushesThePlayer()
        {
            using (var game = new GameFixture())
            {
                game.Run("tap Play", "tap Battlezone");
                // Only the mob spawner is destroyed, so the spawner of spawners is the only source
                // of mobs.
                Object.Destroy(Object.FindObjectOfType<MobSpawnerObject>());
                Player.Instance.IsInvulnerable = true;
                // No mobs for 19 seconds. By 22 seconds there are two nests and six mobs.
                game.Run("wait 19");
                Assert.Empty(Object.FindObjectsOfType<MobComponent>());
                game.Run("wait 3");
                Assert.Equal(2, Object.FindObjectsOfType<MobSpawnerObjectOnceOnEnable>().Length);
                Assert.Equal(6, Object.FindObjectsOfType<MobComponent>().Length);
                var robots = Object.FindObjectsOfType<MobComponent>().Count(m => m.TypeOfMob == TypeOfMob.Moon_6Robot);
                game.Run("wait 10");
                Assert.Single(Object.FindObjectsOfType<MobSpawnerOnCamera>());
                // Ten seconds later a camera spawner exists and has added two robots.
                Assert.Equal(robots + 2, Object.FindObjectsOfType<MobComponent>().Count(m => m.TypeOfMob == TypeOfMob.Moon_6Robot));
            }
            // Here the player is left vulnerable, so the robot's hits are recorded.
            using (var game = GameFixture.Battlezone())
            {
                var hits = new List<IDamageDealer>();
                Player.Instance.DamageReceived += (player, dealer, amount) => hits.Add(dealer);
                var robot = GameFixture.Spawn(TypeOfMob.Moon_6Robot, 4, 0);
                game.Run("wait 6");
                // Within 6 seconds the robot has moved but not yet hit. By 16 seconds its damage
                // module is among the dealers.
                Assert.NotEqual(new Vector3(4, 0, 0), robot.Position);
                Assert.Empty(hits);
                game.Run("wait 10");
                Assert.Contains(robot.DamageModule, hits);
            }
        }

        // ---- rules ----

        [Fact]
        public void FortuneScalesTheDropChanceAndTheBoostLastsUntilTheGroupsFirstDrop()
        {
            using (var game = Battlezone())
            {
                // The configured chance of the weapon group.
                Assert.Equal(0.25f, Group("WeaponLoot").Probability);
                Group("BonusLoot").Probability = 0.5f;
                // A fortune coefficient of 0 scales a 0.5 chance down to nothing, so ten kills
                // drop no loot.
                Player.Instance.Fortune.SkinCoef = 0;
                for (int i = 0; i < 10; i++)
                {
                    GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, 3, i));
                }
                Assert.DoesNotContain("loot:", game.Run("wait 0.1", "show"));

                Player.Instance.Fortune.SkinCoef = 1;
                Group("BonusLoot").Probability = 0;
                Group("WeaponLoot").Probability = 1;
                GameFixture.Kill(GameFixture.Spawn(TypeOfMob.Moon_1Greengo, -3, 0));
                // After one drop at chance 1, the group's chance reads 0.02, so the boost ended
                // with that drop.
                Assert.Equal(0.02f, Group("WeaponLoot").Probability);
            }
        }

        [Fact]
        public void TwoBonusesOfAKindAddUpAndEachEndsAtItsTimeWhileAPerkStacksItsCount()
        {
            using (var game = Battlezone())
            {
                DropOnPlayer(game, "LootSpeed");
                game.Run("wait 5");
                DropOnPlayer(game, "LootSpeed");
                // One speed bonus makes base speed 2 into 3, a coefficient of 0.5. Two bonuses add
                // up to 4.
                Assert.Contains("stats: speed 4,", game.Run("show"));
                Assert.Equal(2, Object.FindObjectsOfType<GUI_Bonus>().Length);
                // The first bonus ends about 10 seconds after pickup, leaving speed 3 and one
                // bonus bar.
                Assert.Contains("stats: speed 3,", game.Run("wait 5", "show"));
                Assert.Single(Object.FindObjectsOfType<GUI_Bonus>());

                var perk = Object.FindObjectOfType<GameSystems.PerksManager>().Perks[0];
                perk.Activate(Player.Instance);
                perk.Activate(Player.Instance);
                // The 0.5 from the remaining speed bonus plus 0.1 for each of the two perk
                // activations gives 0.7.
                Assert.Equal(0.5f + 0.2f, Player.Instance.Speed.AdditionalCoef, 3);
            }
        }
    }
}
