using System.Collections.Generic;
using Altevel;
using Lean;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules that the jobs rest on, part by part.</summary>
    public class RulesTests
    {
        // ---- core: bounded values (a weapon's ammo is a LimitedI, the ammo bar its percent) ----

        [Fact]
        public void ALimitedValueClampsEverySetAndReportsTheClampedValue()
        {
            var ammo = new LimitedI(0, 10, 5);
            var reported = new List<int>();
            ammo.ValueChanged += (sender, value) => reported.Add(value);
            ammo.Value = 12;
            Assert.True(ammo.IsValueMaximal());
            ammo.Value = -3;
            Assert.True(ammo.IsValueMinimal());
            Assert.Equal(new[] { 10, 0 }, reported);
        }

        [Fact]
        public void MovingABoundPullsTheValueAlongAndMinNeverPassesMax()
        {
            var ammo = new LimitedI(0, 10, 8);
            ammo.Max = 4;
            Assert.Equal(4, ammo.Value);
            ammo.Min = 6;
            Assert.Equal(4, ammo.Min);
            ammo.Max = 20;
            ammo.Min = 6;
            Assert.Equal(6, ammo.Value);
        }

        [Fact]
        public void NormalizedValuesArePercentsForIntsAndFractionsForFloatsAndZeroForAnEmptyRange()
        {
            Assert.Equal(33, new LimitedI(0, 3, 1).ValueNormalized);
            var ammo = new LimitedI(0, 9, 0) { ValueNormalized = 50 };
            Assert.Equal(4, ammo.Value);
            ammo.ValueNormalized = 150;
            Assert.Equal(9, ammo.Value);
            var health = new LimitedF(10, 20, 10) { ValueNormalized = 0.25f };
            Assert.Equal(12.5f, health.Value);
            Assert.Equal(0.25f, health.ValueNormalized);
            Assert.Equal(0, new LimitedI(5, 5, 5).ValueNormalized);
            Assert.Equal(0f, new LimitedF(5, 5, 5).ValueNormalized);
        }

        // ---- core: saved data, scene changes, singletons, the language ----

        [Fact]
        public void EncryptedPrefsReadBackWhatTheyStoreAsCipherText()
        {
            using (new GameFixture())
            {
                Assert.Equal("none", EncryptedPrefs.GetString("rules.progress", "none"));
                EncryptedPrefs.SetString("rules.progress", "{\"Stars\":3}");
                EncryptedPrefs.SetBool("rules.premium", true);
                Assert.Equal("{\"Stars\":3}", EncryptedPrefs.GetString("rules.progress", "none"));
                Assert.True(EncryptedPrefs.GetBool("rules.premium", false));
                Assert.DoesNotContain("Stars", PlayerPrefs.GetString("rules.progress"));
                Assert.NotEqual(bool.TrueString, PlayerPrefs.GetString("rules.premium"));
                // A new provider, as in the next run of the game, reads what this one wrote.
                Assert.Equal("saved", new CryptoProviderWin().Decrypt("saved".Encrypt("key"), "key"));
            }
        }

        [Fact]
        public void LeavingAPausedRunResumesTimeAndTheNextRunPublishesItsOwnStatistics()
        {
            using (var game = new GameFixture())
            {
                Assert.Null(LevelDataTransferer.GetValueByKey("rules.none"));
                game.Run("tap Play", "tap Battlezone");
                var first = GameStatManager.Instance.SessionStatistic;
                Assert.Same(first, LevelDataTransferer.GetValueByKey("SessionStat"));
                Assert.Contains("scene: " + AmSceneManager.MainMenuScene, game.Run("tap Pause", "tap Menu"));
                Assert.Equal(1, Time.timeScale);
                game.Run("tap Play", "tap Battlezone");
                var second = GameStatManager.Instance.SessionStatistic;
                Assert.NotSame(first, second);
                Assert.Same(second, LevelDataTransferer.GetValueByKey("SessionStat"));
            }
        }

        [Fact]
        public void ASingletonComesOnceFromItsPrefabOutlivesSceneLoadsAndACopyDestroysItself()
        {
            using (var game = new GameFixture())
            {
                EngineHost.RegisterResource("[Resource]Probe", () =>
                {
                    var prefab = new GameObject("[Resource]Probe");
                    prefab.AddComponent<Probe>().IsDontDestroyable = true;
                    return prefab;
                });
                Assert.False(SingletonUtils.IsExist<Probe>());
                var probe = Singleton<Probe>.Instance;
                Assert.True(probe.IsDontDestroyable);
                Assert.Same(probe, Singleton<Probe>.Instance);

                var copy = new GameObject("Copy").AddComponent<Probe>();
                game.Run("wait 0.1");
                Assert.True(copy == null);
                game.Run("tap Play", "tap Missions");
                Assert.True(probe != null);
                Assert.Same(probe, Singleton<Probe>.Instance);
            }
        }

        [SingletonPrefab("[Resource]Probe")]
        public class Probe : Singleton<Probe>
        {
        }

        [Fact]
        public void AnUnknownLanguageFallsBackToTheFirst()
        {
            using (var game = new GameFixture())
            {
                LocalizationInfo.CurrentCulture = "Unknown";
                game.Run("tap Settings");
                var first = Object.FindObjectOfType<GUI_LanguageSwitcher>().Languages[0].Language;
                Assert.Equal(first, LocalizationInfo.CurrentCulture);
                LocalizationInfo.CurrentCulture = "Unknown";
                game.Run("tap Language");
                Assert.Equal(first, LocalizationInfo.CurrentCulture);
            }
        }

        // ---- player: stats, modifiers, the weapon's ammo and reload, damage ----

        private static GameFixture Battlezone(ESkinType skin)
        {
            var game = new GameFixture();
            AmSettings.Instance.Skin = skin;
            game.Run("tap Play", "tap Battlezone");
            return game;
        }

        private static StatModifier Modifier(TypeOfStat stat, float percent)
        {
            var go = new GameObject("Modifier " + stat);
            go.SetActive(false);
            var modifier = go.AddComponent<StatModifier>();
            modifier.Stat = stat;
            modifier.Magnitude = percent;
            modifier.Activate(Player.Instance);
            return modifier;
        }

        [Fact]
        public void StatModifiersAddUpOverTheSkinAndReachTheWeaponUntilTheyGo()
        {
            using (var game = Battlezone(ESkinType._CharAstro))
            {
                var rifle = Player.Instance.Weapon;
                rifle.Shoot();
                rifle.Shoot();
                var faster = Modifier(TypeOfStat.FireRate, 10);
                Modifier(TypeOfStat.FireRate, 15);
                Modifier(TypeOfStat.ReloadSpeed, 100);
                var bigger = Modifier(TypeOfStat.Ammo, 50);
                Assert.Equal(6 * 1.2f * 1.25f, rifle.CurrentFireRate, 3);
                Assert.Equal(1.5f / 2, rifle.CurrentReloadTime, 3);
                Assert.Equal(12f, rifle.CurrentDamage, 3);
                Assert.Equal(45, rifle.Ammo.Max);
                Assert.Equal(43, rifle.Ammo.Value);

                faster.gameObject.SetActive(false);
                bigger.gameObject.SetActive(false);
                Assert.Equal(6 * 1.2f * 1.15f, rifle.CurrentFireRate, 3);
                Assert.Equal(30, rifle.Ammo.Max);
                Assert.Equal(30, rifle.Ammo.Value);
            }
        }

        [Fact]
        public void AnEmptyWeaponShootsNoMoreAndRefillsAfterItsReloadTimeNotBefore()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var player = Player.Instance;
                var gun = player.Weapon;
                int shots = 0, started = 0, ended = 0;
                player.WeaponShooted += (sender, weapon, bullet) => shots++;
                player.WeaponReloadStarted += (sender, weapon, time) => started++;
                player.WeaponReloadEnded += (sender, weapon) => ended++;
                for (int i = 0; i < 14; i++)
                {
                    gun.Shoot();
                }
                Assert.Equal(12, shots);
                Assert.Equal(0, gun.Ammo.Value);
                Assert.True(gun.IsReloading);
                game.Run("wait 0.9");
                Assert.Equal(0, gun.Ammo.Value);
                Assert.Equal(0, ended);
                game.Run("wait 0.2");
                Assert.Equal(12, gun.Ammo.Value);
                Assert.False(gun.IsReloading);
                Assert.Equal(1, started);
                Assert.Equal(1, ended);
            }
        }

        [Fact]
        public void TakingTheHeldWeaponRefillsItAndASwitchReturnsTheOldOneFull()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var player = Player.Instance;
                var gun = player.Weapon;
                gun.Shoot();
                player.SetWeapon(TypeOfWeapon._WeaponGun);
                Assert.Same(gun, player.Weapon);
                Assert.Equal(12, gun.Ammo.Value);
                gun.Shoot();
                player.SetWeapon(TypeOfWeapon._WeaponRifle);
                Assert.Equal(TypeOfWeapon._WeaponRifle, player.Weapon.WeaponType);
                Assert.False(gun.gameObject.activeSelf);
                Assert.Equal(12, gun.Ammo.Value);
            }
        }

        [Fact]
        public void DamageLowersHealthOnTheHudClampsAtZeroAndKillsOnlyAtZero()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var player = Player.Instance;
                var mob = new GameObject("Mob").AddComponent<MobDamageModule>();
                var killers = new List<IDamageDealer>();
                player.Killed += (sender, killer) => killers.Add(killer);
                float hit = 30;
                player.ReceiveDamage(mob, ref hit);
                Assert.Contains("player: health 70/100", game.Run("show"));
                player.IsInvulnerable = true;
                hit = 30;
                player.ReceiveDamage(mob, ref hit);
                Assert.Equal(70, player.Health.CurrentValue);
                Assert.Empty(killers);

                player.IsInvulnerable = false;
                hit = 500;
                player.ReceiveDamage(mob, ref hit);
                Assert.Equal(0, player.Health.CurrentValue);
                Assert.False(player.IsAlive);
                Assert.Equal(new IDamageDealer[] { mob }, killers);
            }
        }
    }
}
