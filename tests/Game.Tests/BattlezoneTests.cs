/*
 * Plays the battle zone through typed commands and checks movement, aiming, combat, firing
 * patterns, the HUD and pausing. The checks use positions, stats, the time scale and printed text.
 * The local Battlezone helper enters the scene after any setup commands. Unlike
 * GameFixture.Battlezone it leaves the mob spawners in place, so mobs arrive by themselves. Facing
 * is read as the negated up axis of the player's graphics and compared within a tolerance.
 * Expected gives each weapon type the summary string that EachWeaponFiresItsOwnPattern builds from
 * one trigger press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Altevel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of the battle zone, each through the typed commands of the start.</summary>
    public class BattlezoneTests
    {
        /// <summary>
        /// The spawners are kept, which is how a mob reaches the player without being spawned in
        /// the combat test below.
        /// </summary>
        private static GameFixture Battlezone(params string[] before)
        {
            var game = new GameFixture();
            game.Run(before);
            Assert.Contains("scene: L1Battlezone", game.Run("tap Play", "tap Battlezone"));
            return game;
        }

        /// <summary>The player shoots along the down axis of its graphics.</summary>
        private static void AssertFacing(float x, float y)
        {
            var facing = -(Vector2)Player.Instance.RotatableGraphics.up;
            // A tolerance of 0.01 allows for float error in the rotation.
            Assert.True((facing - new Vector2(x, y)).magnitude < 0.01f, "facing " + facing);
        }

        [Fact]
        public void ThePlayerWearsTheSavedSkinWithItsStatsAndWeapon()
        {
            using (var game = new GameFixture())
            {
                // The skin is saved in settings before entering, so the player is built with it.
                // The expected fire rate is 6 × 1.2 = 7.2, compared to three decimals.
                AmSettings.Instance.Skin = ESkinType._CharAstro;
                game.Run("tap Play", "tap Battlezone");
                Assert.Contains("player: health 150/150, weapon _WeaponRifle, ammo 30", game.Run("show"));
                Assert.StartsWith("_CharAstro", Player.Instance.SkinComp.name);
                Assert.Equal(6 * 1.2f, Player.Instance.Weapon.CurrentFireRate, 3);
            }
        }

        [Fact]
        public void MoveAndAimTurnThePlayerAndAutoAimFacesTheNearestTarget()
        {
            using (var game = Battlezone())
            {
                // Moving right for one second at speed 2 (the base speed printed in the loot
                // tests) should end near x = 2. The aim stick is left pointing up.
                game.Run("move 1 0", "wait 1", "move 0 0", "aim 0 1");
                Assert.InRange(Player.Instance.transform.position.x, 1.9f, 2.2f);
                AssertFacing(0, 1);
                // A stick disabled and enabled again still drives its axes.
                var stick = UnityEngine.Object.FindObjectsOfType<Joystick>().First(s => s.horizontalAxisName == "Horizontal");
                stick.enabled = false;
                stick.enabled = true;
                // One second to the left should bring the player back near x = 0.
                game.Run("move -1 0", "wait 1", "move 0 0");
                Assert.InRange(Player.Instance.transform.position.x, -0.2f, 0.2f);
            }
            // Auto-aim is switched on through the settings screen before the scene is entered.
            using (var game = Battlezone("tap Settings", "toggle Autoaim", "tap Close"))
            {
                // A collider on the mobs' layer that is not killable is passed over.
                var rock = new GameObject("Rock");
                rock.layer = LayerMask.NameToLayer("Mobs");
                rock.AddComponent<CircleCollider2D>();
                rock.transform.position = new Vector3(1, 1, 0);
                MobsManager.Instance.Spawn(TypeOfMob.Moon_1Greengo, new Vector3(-6, 0, 0));
                MobsManager.Instance.Spawn(TypeOfMob.Moon_1Greengo, new Vector3(3, 0, 0));
                game.Run("wait 0.5");
                var nearest = UnityEngine.Object.FindObjectsOfType<MobComponent>().OrderBy(m => m.Position.magnitude).First();
                var facing = -(Vector2)Player.Instance.RotatableGraphics.up;
                // A dot product above 0.999 means the facing is within about 2.6 degrees of the
                // direction to the nearest mob.
                Assert.True(Vector2.Dot(facing, ((Vector2)nearest.Position).normalized) > 0.999f, "facing " + facing);
                // A positive x shows that the nearest mob is the one placed at x = 3, not the one
                // at -6.
                Assert.True(nearest.Position.x > 0);
                // Switched off, the aiming stick turns the player again.
                Player.Instance.Autotargeter.SetActiveAutoTarget(false);
                game.Run("aim 0 1");
                AssertFacing(0, 1);
            }
        }

        [Fact]
        public void AMobComesToThePlayerAndHurtsItAndShotItDies()
        {
            using (var game = Battlezone("tap Settings", "toggle Autoaim", "tap Close"))
            {
                var killed = new List<MobComponent>();
                // Every kill is recorded, so the test can check that only the first mob died.
                MobEventListener.Instance.Killed += (listener, mob, dealer) => killed.Add(mob);
                game.Run("wait 10");
                var first = UnityEngine.Object.FindObjectsOfType<MobComponent>().OrderBy(m => m.Position.magnitude).First();
                // After 10 seconds the nearest mob should be within reach of the player. Health
                // between 80 and 95 means it has landed some hits.
                Assert.InRange(first.Position.magnitude, 0.7f, 0.85f);
                Assert.InRange(Player.Instance.Health.CurrentValue, 80, 95);
                game.Run("fire on", "wait 0.5");
                // After half a second of fire the mob is hurt but alive. After 1.5 seconds more it
                // must be the only kill.
                Assert.InRange(first.LifeModule.CurrentHealth, 1, 29);
                game.Run("wait 1.5");
                Assert.Equal(new[] { first }, killed);
                Assert.False(first.LifeModule.IsAlive);
            }
        }

        [Fact]
        public void FiringShootsAtTheRateAndReloadsAtZeroWithTheHud()
        {
            using (var game = Battlezone())
            {
                var weapon = Player.Instance.Weapon;
                var ammoBar = UnityEngine.Object.FindObjectOfType<GUI_Weapon>().AmmoBar;
                game.Run("fire on", "wait 2");
                // At about 3 shots a second, 2 seconds gives 6 or 7 shots. Each shot takes one of
                // the 12 rounds, so the bar should read about 6/12 = 0.5 or 5/12 ≈ 0.42.
                Assert.InRange(GameStatManager.Instance.SessionStatistic.BulletShots, 6, 7);
                Assert.Equal(12 - GameStatManager.Instance.SessionStatistic.BulletShots, weapon.Ammo.Value);
                Assert.InRange(ammoBar.fillAmount, 0.4f, 0.55f);
                // By 3.8 seconds the clip is empty and reloading has started. One second later it
                // is full at 12.
                game.Run("wait 1.8", "fire off");
                Assert.Equal(0, weapon.Ammo.Value);
                Assert.True(weapon.IsReloading);
                game.Run("wait 1");
                Assert.Equal(12, weapon.Ammo.Value);
                Assert.InRange(ammoBar.fillAmount, 0.95f, 1f);
            }
        }

        [Fact]
        public void TheHudTimeGoesOnPastNinetyNineMinutes()
        {
            using (var game = Battlezone())
            {
                // 100 × 60 is set. The HUD should show 100 as its leading field rather than
                // wrapping after 99.
                GameStatManager.Instance.SessionStatistic.PlayTime = 100 * 60;
                Assert.Contains("Time: \"100:00:", game.Run("wait 0.1", "show"));
            }
        }

        [Fact]
        public void EachWeaponFiresItsOwnPattern()
        {
            using (var game = Battlezone())
            {
                var shot = new List<BulletComponent>();
                var muzzles = new HashSet<Vector2>();
                // Each bullet is recorded with its start position. The set keeps only distinct
                // positions, which gives the muzzle count.
                Player.Instance.WeaponShooted += (player, weapon, bullet) =>
                {
                    shot.Add(bullet);
                    muzzles.Add(bullet.transform.position);
                };
                // Every weapon type is tried, including any not named in Expected.
                foreach (TypeOfWeapon type in Enum.GetValues(typeof(TypeOfWeapon)))
                {
                    Player.Instance.SetWeapon(type);
                    shot.Clear();
                    muzzles.Clear();
                    // Fire on and fire off in one run with no wait between them give one trigger
                    // press.
                    game.Run("fire on", "fire off");
                    // Single throws if one press fires bullets of more than one class.
                    var kind = shot.Select(b => b.GetType().Name).Distinct().Single();
                    // Directions are counted by exact equality of the normalized velocities.
                    var directions = shot.Select(b => b.Velocity.normalized).Distinct().Count();
                    Assert.Equal(Expected(type), string.Format("{0} x{1} dirs {2} muzzles {3}", kind, shot.Count, directions, muzzles.Count));
                }
            }
        }

        private static string Expected(TypeOfWeapon type)
        {
            switch (type)
            {
                case TypeOfWeapon._WeaponShotgun:
                case TypeOfWeapon._WeaponPompgun:
                    return "BulletComponent x5 dirs 5 muzzles 1";
                case TypeOfWeapon._WeaponSuperRifle:
                case TypeOfWeapon._WeaponUzi:
                    // Both fire two bullets from two muzzles. The Uzi's go two ways, while the
                    // super rifle's are parallel.
                    return "BulletComponent x2 dirs " + (type == TypeOfWeapon._WeaponUzi ? 2 : 1) + " muzzles 2";
                case TypeOfWeapon._WeaponBazooka:
                    return "BazookaMissileComponent x1 dirs 1 muzzles 1";
                case TypeOfWeapon._WeaponCannon:
                    return "CannonBullet x1 dirs 1 muzzles 1";
                case TypeOfWeapon._WeaponRevolver:
                    return "RevolverBullet x1 dirs 1 muzzles 1";
                case TypeOfWeapon._WeaponElectrogun:
                    return "ElectroBullet x1 dirs 1 muzzles 1";
                // Any type not listed is expected to fire one plain bullet.
                default:
                    return "BulletComponent x1 dirs 1 muzzles 1";
            }
        }

        [Fact]
        public void PauseEscapeAndTheBackgroundStopTheGameAndReturnResumesIt()
        {
            using (var game = Battlezone())
            {
                Assert.Contains("Return [button]", game.Run("tap Pause", "show"));
                Assert.Equal(0, Time.timeScale);
                // Return shows a countdown from 3 and keeps time stopped until it ends.
                Assert.Contains("Countdown: \"3\"", game.Run("tap Return", "show"));
                Assert.Equal(0, Time.timeScale);
                game.Run("wait 3.1");
                Assert.Equal(1, Time.timeScale);

                // Escape works as a toggle: once to pause, and again to act like Return.
                game.Run("key Escape");
                Assert.Equal(0, Time.timeScale);
                game.Run("key Escape", "wait 3.1");
                Assert.Equal(1, Time.timeScale);

                // Sending the application to the background opens the pause screen, just as
                // tapping Pause does.
                EngineHost.SetApplicationPause(true);
                Assert.Contains("Return [button]", game.Run("wait 0.1", "show"));
                Assert.Equal(0, Time.timeScale);
            }
        }
    }
}
