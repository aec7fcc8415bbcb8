/*
 * Checks the parts that the menu and mission behaviour rests on, one rule per test: the bounded
 * values behind ammo and health, the encrypted save, data handed between scenes, singletons built
 * from prefabs, the language fallback, player stats and weapons, the store's prices and
 * conversion, mission progress and its save format, and the mobs' damage, pool and spawner. Value
 * types are built directly. The rest runs inside a GameFixture, often through Battlezone to load a
 * fight with a chosen skin, mixing typed commands with direct calls on singletons. Events are
 * collected into lists so their count and order can be asserted.
 */
using System.Collections.Generic;
using System.Linq;
using Altevel;
using Altevel.AlienMassacreStore;
using Lean;
using Soomla.Store;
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
            // Ammo runs from 0 to 10 and starts at 5; each set is clamped before ValueChanged is
            // raised, so setting 12 reports 10 and setting -3 reports 0.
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
            // Lowering Max to 4 pulls the value 8 down to 4, and a Min above Max is cut to Max, so
            // Min 6 becomes 4. Once Max is 20, Min 6 lifts the value 4 up to 6.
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
            // An int range works in whole percents: 1 of 0..3 reads 33, and 50 percent of 0..9
            // sets 4 where the exact value is 4.5; 150 percent clamps to the maximum 9.
            Assert.Equal(33, new LimitedI(0, 3, 1).ValueNormalized);
            var ammo = new LimitedI(0, 9, 0) { ValueNormalized = 50 };
            Assert.Equal(4, ammo.Value);
            ammo.ValueNormalized = 150;
            Assert.Equal(9, ammo.Value);
            // A float range works in fractions of 0 to 1: a quarter of 10..20 is 12.5. An empty
            // range, with min equal to max, reports 0 rather than dividing by zero.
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
                // An unset key returns the default that was passed in.
                Assert.Equal("none", EncryptedPrefs.GetString("rules.progress", "none"));
                EncryptedPrefs.SetString("rules.progress", "{\"Stars\":3}");
                EncryptedPrefs.SetBool("rules.premium", true);
                Assert.Equal("{\"Stars\":3}", EncryptedPrefs.GetString("rules.progress", "none"));
                Assert.True(EncryptedPrefs.GetBool("rules.premium", false));
                // PlayerPrefs under the same key holds cipher text: neither the JSON nor the plain
                // true string appears in it.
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
                // An unknown key yields null.
                Assert.Null(LevelDataTransferer.GetValueByKey("rules.none"));
                game.Run("tap Play", "tap Battlezone");
                var first = GameStatManager.Instance.SessionStatistic;
                // Entering the battle zone publishes the session statistics under SessionStat for
                // other scenes to read.
                Assert.Same(first, LevelDataTransferer.GetValueByKey("SessionStat"));
                Assert.Contains("scene: " + AmSceneManager.MainMenuScene, game.Run("tap Pause", "tap Menu"));
                // Leaving from the pause menu must restore a time scale of 1, or the next run
                // would start frozen.
                Assert.Equal(1, Time.timeScale);
                game.Run("tap Play", "tap Battlezone");
                var second = GameStatManager.Instance.SessionStatistic;
                // The second run creates its own statistics object and replaces the published one.
                Assert.NotSame(first, second);
                Assert.Same(second, LevelDataTransferer.GetValueByKey("SessionStat"));
            }
        }

        [Fact]
        public void ASingletonComesOnceFromItsPrefabOutlivesSceneLoadsAndACopyDestroysItself()
        {
            using (var game = new GameFixture())
            {
                // The factory is registered under the name given in Probe's SingletonPrefab
                // attribute, so the first Instance call builds Probe from it; the
                // IsDontDestroyable set on the prefab shows on the instance.
                EngineHost.RegisterResource("[Resource]Probe", () =>
                {
                    var prefab = new GameObject("[Resource]Probe");
                    prefab.AddComponent<Probe>().IsDontDestroyable = true;
                    return prefab;
                });
                // No Probe exists before the first Instance call, and the second call returns the
                // same object.
                Assert.False(SingletonUtils.IsExist<Probe>());
                var probe = Singleton<Probe>.Instance;
                Assert.True(probe.IsDontDestroyable);
                Assert.Same(probe, Singleton<Probe>.Instance);

                // A second Probe added by hand is destroyed within a frame; Unity's overloaded
                // equality makes a destroyed object compare equal to null.
                var copy = new GameObject("Copy").AddComponent<Probe>();
                game.Run("wait 0.1");
                Assert.True(copy == null);
                // Loading other scenes leaves the instance alive and still returned by Instance.
                game.Run("tap Play", "tap Missions");
                Assert.True(probe != null);
                Assert.Same(probe, Singleton<Probe>.Instance);
            }
        }

        /// <summary>
        /// Probe exists only for the singleton test; its attribute names the resource registered
        /// there.
        /// </summary>
        [SingletonPrefab("[Resource]Probe")]
        public class Probe : Singleton<Probe>
        {
        }

        [Fact]
        public void AnUnknownLanguageFallsBackToTheFirst()
        {
            using (var game = new GameFixture())
            {
                // An unknown culture is replaced by the switcher's first language, both when the
                // settings popup opens and when Language is tapped.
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
            // The skin is set before the battle zone loads, so the player spawns with it.
            AmSettings.Instance.Skin = skin;
            game.Run("tap Play", "tap Battlezone");
            return game;
        }

        private static StatModifier Modifier(TypeOfStat stat, float percent)
        {
            var go = new GameObject("Modifier " + stat);
            // The object is inactive before StatModifier is added, so Unity runs none of its Awake
            // or OnEnable before Stat and Magnitude are set. Activate then applies the modifier to
            // the player, and deactivating the object later takes the effect away.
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
                // Two shots leave 28 of the rifle's 30 rounds.
                rifle.Shoot();
                rifle.Shoot();
                var faster = Modifier(TypeOfStat.FireRate, 10);
                Modifier(TypeOfStat.FireRate, 15);
                Modifier(TypeOfStat.ReloadSpeed, 100);
                var bigger = Modifier(TypeOfStat.Ammo, 50);
                // Modifiers of one stat add up before they apply: 10 and 15 percent make 25, so
                // the rate is 6 × 1.2 × 1.25 and not 6 × 1.2 × 1.10 × 1.15. A reload speed of 100
                // percent halves the 1.5 second reload.
                Assert.Equal(6 * 1.2f * 1.25f, rifle.CurrentFireRate, 3);
                Assert.Equal(1.5f / 2, rifle.CurrentReloadTime, 3);
                Assert.Equal(12f, rifle.CurrentDamage, 3);
                // The 50 percent ammo modifier raises the maximum of 30 to 45 and adds the 15 new
                // rounds to the 28 held, giving 43; damage stays at 12.
                Assert.Equal(45, rifle.Ammo.Max);
                Assert.Equal(43, rifle.Ammo.Value);

                // With one fire-rate modifier off, 15 percent is left; without the ammo modifier
                // the maximum is 30 again and the 43 rounds are clamped to 30.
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
                // Fourteen pulls on a gun of 12 rounds: only 12 fire, and the empty gun starts a
                // single reload.
                for (int i = 0; i < 14; i++)
                {
                    gun.Shoot();
                }
                Assert.Equal(12, shots);
                Assert.Equal(0, gun.Ammo.Value);
                Assert.True(gun.IsReloading);
                // The reload ends between 0.9 and 1.1 seconds: no rounds come back before it, all
                // 12 come back after it, with one start event and one end event.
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
                // Setting the weapon already held keeps the same object and refills it, from 11
                // back to 12.
                player.SetWeapon(TypeOfWeapon._WeaponGun);
                Assert.Same(gun, player.Weapon);
                Assert.Equal(12, gun.Ammo.Value);
                gun.Shoot();
                // Switching away deactivates the gun, which returns full: 12 after one shot.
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
                // A hit of 30 leaves 70 of 100 health on the HUD; an invulnerable player takes
                // nothing and does not die.
                float hit = 30;
                player.ReceiveDamage(mob, ref hit);
                Assert.Contains("player: health 70/100", game.Run("show"));
                player.IsInvulnerable = true;
                hit = 30;
                player.ReceiveDamage(mob, ref hit);
                Assert.Equal(70, player.Health.CurrentValue);
                Assert.Empty(killers);

                player.IsInvulnerable = false;
                // A hit of 500 clamps health at 0, not -430, and Killed fires once with the mob as
                // the killer.
                hit = 500;
                player.ReceiveDamage(mob, ref hit);
                Assert.Equal(0, player.Health.CurrentValue);
                Assert.False(player.IsAlive);
                Assert.Equal(new IDamageDealer[] { mob }, killers);
            }
        }

        // ---- store: affordability, conversion of hard currency, lifetime goods ----

        [Fact]
        public void ConversionSpendsTheHardRoundedUpAndWhenTheHardFallsShortNothingIsSpentOrBought()
        {
            using (var game = new GameFixture())
            {
                var store = Store.Instance;
                store.AddSoft(99, true);
                store.AddCurrency(TypeOfCurrency.Hard, 9, true);
                // BuySkin opens NotEnoughSoft, and its Convert button needs enough hard currency;
                // one bar short, nothing is spent and the skin stays closed.
                game.Run("tap Skins", "toggle Astro", "wait 0.5");
                Assert.Contains("popup opened: [Popup]NotEnoughSoft", game.Run("tap BuySkin"));
                Assert.Contains("popup opened: [Popup]NotEnoughHard", game.Run("tap Convert"));
                Assert.Equal(new[] { 99, 9 }, new[] { store.GetSoftBalance(), store.GetHardBalance() });
                Assert.False(SkinManager.Instance.IsSkinOpened(ESkinType._CharAstro));

                // 901 coins short at 100 coins a bar: 10 bars, exactly the bars held.
                store.AddCurrency(TypeOfCurrency.Hard, 1, true);
                // Conversion buys the shortfall in whole bars and the skin takes it all, so the
                // soft balance ends back at 99 and the hard balance at 0.
                game.Run("tap BuySkin", "tap Convert");
                Assert.True(SkinManager.Instance.IsSkinOpened(ESkinType._CharAstro));
                Assert.Equal(new[] { 99, 0 }, new[] { store.GetSoftBalance(), store.GetHardBalance() });
            }
        }

        [Fact]
        public void AnExactBalanceAffordsAndALifetimeItemIsBoughtOnlyOnce()
        {
            using (var game = new GameFixture())
            {
                // The rifle costs exactly 300, and a balance equal to the price is enough.
                Store.Instance.AddSoft(300, true);
                Assert.Contains("purchase: _WeaponRifle", game.Run("tap Weapons", "wait 0.5", "tap Rifle"));
                Assert.Equal(0, Store.Instance.GetSoftBalance());

                Store.Instance.AddSoft(300, true);
                // A lifetime item already owned is not bought again: no purchase line, no coins
                // taken, and its balance stays 1.
                Assert.DoesNotContain("purchase:", game.Run("tap Rifle"));
                Assert.Equal(300, Store.Instance.GetSoftBalance());
                Assert.Equal(1, StoreInfo.GetItemByItemId("_WeaponRifle").GetBalance());
            }
        }

        // ---- missions: progress, the furthest opened location, the save ----

        [Fact]
        public void TheLastMissionOfALocationOpensTheNextOnlyOnceItIsUnlockedAndTheBattleZoneAndShopFollow()
        {
            using (var game = new GameFixture())
            {
                var missions = MissionManager.Instance;
                // L2 is locked by hand so that finishing every L1 mission cannot open it; the
                // battle zone then stays that of L1.
                missions.GetLocation("L2").IsUnlocked = false;
                var first = missions.GetLocation("L1");
                var opened = new List<Location>();
                missions.LocationUnlocked += opened.Add;
                foreach (var mission in first.Infos)
                {
                    missions.SetMissionProgress(mission, 1);
                }
                Assert.Contains("scene: L1Battlezone", game.Run("tap Play", "tap Battlezone", "tap Pause", "tap Menu"));

                // Once L2 is unlocked, new progress on the last L1 mission raises LocationUnlocked
                // once for L2. The last opened mission moves into location index 1, the battle
                // zone follows it, and the bazooka loses its location lock in the shop.
                missions.GetLocation("L2").IsUnlocked = true;
                missions.SetMissionProgress(first.Infos[2], 2);
                Assert.Equal(new[] { missions.GetLocation("L2") }, opened);
                Assert.Equal(1, missions.GetLocationIndex(missions.GetLastOpenedMission().LocationName));
                Assert.Contains("scene: L2Battlezone", game.Run("tap Play", "tap Battlezone", "tap Pause", "tap Menu"));
                Assert.DoesNotMatch("Bazooka \\[button\\]\\s+LocationLocker", game.Run("tap Weapons", "wait 0.5", "show"));
            }
        }

        [Fact]
        public void ProgressSurvivesARestartAndReplayingAMissionNeverLowersTheNext()
        {
            using (var game = new GameFixture())
            {
                var missions = MissionManager.Instance;
                var infos = missions.GetLocation("L1").Infos;
                // The second call on the first mission, at equal progress, must leave the second
                // mission's 3 in place; the third, never played, stands at 0, open but not won.
                missions.SetMissionProgress(infos[0], 2);
                missions.SetMissionProgress(infos[1], 3);
                missions.SetMissionProgress(infos[0], 2);
                game.Restart();
                infos = MissionManager.Instance.GetLocation("L1").Infos;
                Assert.Equal(new[] { 2, 3, 0 }, infos.Select(m => m.Progress));
                // The selection falls on the first mission not yet played.
                Assert.Same(infos[2], MissionSelector.Instance.SelectedMission);
            }
        }

        [Fact]
        public void AnOlderSaveKeepsProgressUpToTheFirstRenamedMissionAndOpensTheMissionAfterTheFurthestPlayed()
        {
            using (var game = new GameFixture())
            {
                // The saved list has Old where M2 is now expected. M1 keeps its 2, M2 becomes 0 as
                // the mission after the furthest played, and M3 is locked at -1 despite its saved
                // 4.
                EncryptedPrefs.SetString("MissionManager", "{\"locations\":[{\"Name\":\"L1\",\"IsUnlocked\":true,\"Infos\":["
                    + "{\"MissionName\":\"M1\",\"Progress\":2},{\"MissionName\":\"Old\",\"Progress\":5},{\"MissionName\":\"M3\",\"Progress\":4}]}]}");
                game.Restart();
                Assert.Equal(new[] { 2, 0, -1 }, MissionManager.Instance.GetLocation("L1").Infos.Select(m => m.Progress));
                // The load writes the save back with the current mission names.
                Assert.Contains("\"MissionName\":\"M2\",", EncryptedPrefs.GetString("MissionManager", ""));
            }
        }

        // ---- mobs: damage and death, the pool, the spawner's rate ----

        private static MobComponent SpawnMob(float x, float y)
        {
            // Spawn returns nothing, so the new mob is found by its exact position; each test
            // spawns its mobs at distinct points.
            MobsManager.Instance.Spawn(TypeOfMob.Moon_1Greengo, new Vector3(x, y, 0));
            return Object.FindObjectsOfType<MobComponent>().First(m => m.Position == new Vector3(x, y, 0));
        }

        [Fact]
        public void AnOverkillReportsOnlyTheHealthLeftAndAnExplosionPassesTheCorpse()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var damaged = new List<float>();
                var killed = new List<MobComponent>();
                MobEventListener.Instance.Damaged += (listener, mob, dealer, amount) => damaged.Add(amount);
                MobEventListener.Instance.Killed += (listener, mob, dealer) => killed.Add(mob);
                var corpse = SpawnMob(2.5f, 0);
                var live = SpawnMob(3.2f, 0);
                // A Greengo has 30 health: the hit of 50 is cut to 30 through the ref argument,
                // and the dead mob's collider is turned off.
                float hit = 50;
                corpse.LifeModule.ReceiveDamage(new GameObject("Dealer").AddComponent<MobDamageModule>(), ref hit);
                Assert.Equal(30, hit);
                Assert.False(corpse.MobCollider.enabled);
                // A second hit on the corpse during its death delay neither kills nor reports again.
                hit = 50;
                corpse.LifeModule.ReceiveDamage(new GameObject("Dealer").AddComponent<MobDamageModule>(), ref hit);

                // The bazooka's explosion kills the live mob and passes over the corpse. Kills
                // therefore come in the order corpse, then live, and the damage list holds 30
                // twice, with nothing for the second hit.
                Player.Instance.SetWeapon(TypeOfWeapon._WeaponBazooka);
                game.Run("aim 1 0", "fire on", "fire off", "wait 0.5");
                Assert.Equal(new[] { corpse, live }, killed);
                Assert.Equal(new[] { 30f, 30f }, damaged);
            }
        }

        [Fact]
        public void ARevolverBulletThatSpendsItsPenetrationsOnTwoMobsCountsOneHit()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var killed = new List<MobComponent>();
                MobEventListener.Instance.Killed += (listener, mob, dealer) => killed.Add(mob);
                SpawnMob(2.5f, 0);
                SpawnMob(3.5f, 0);
                // The revolver bullet goes through both mobs, at 2.5 and 3.5, and kills each, yet
                // the session counts one hit for the one bullet.
                Player.Instance.SetWeapon(TypeOfWeapon._WeaponRevolver);
                game.Run("aim 1 0", "fire on", "fire off", "wait 0.5");
                Assert.Equal(2, killed.Count);
                Assert.Equal(1, GameStatManager.Instance.SessionStatistic.HitsCount);
            }
        }

        [Fact]
        public void AKilledMobReturnsToItsPoolAfterItsDeathAndComesBackWhole()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                var mob = SpawnMob(5, 5);
                float hit = 100;
                // A kill starts a death delay of about three seconds: at 2.9 the mob still shows
                // its death graphics, and at 3.1 it has gone back to the pool.
                mob.LifeModule.ReceiveDamage(new GameObject("Dealer").AddComponent<MobDamageModule>(), ref hit);
                game.Run("wait 2.9");
                Assert.True(mob.gameObject.activeSelf && mob.GraphicsModule.DeathGraphics.activeSelf);
                game.Run("wait 0.2");
                Assert.False(mob.gameObject.activeSelf);
                // The next spawn reuses the pooled object and resets it: 30 health, collider on,
                // main graphics shown, death graphics hidden.
                Assert.Same(mob, SpawnMob(-5, 5));
                Assert.Equal(30, mob.LifeModule.CurrentHealth);
                Assert.True(mob.MobCollider.enabled && mob.GraphicsModule.MainGraphics.activeSelf && !mob.GraphicsModule.DeathGraphics.activeSelf);
            }
        }

        [Fact]
        public void TheSpawnerSpawnsAtItsRatePerMinuteAndNotWhileTheGameIsPaused()
        {
            using (var game = Battlezone(ESkinType.Human))
            {
                Player.Instance.IsInvulnerable = true;
                // Only the timed spawner: the nests of the spawner of spawners stay away.
                Object.Destroy(Object.FindObjectOfType<SpawnerOfSpawners>());
                // The curve runs in minutes: 20 a minute through the first minute, more after it.
                Object.FindObjectOfType<MobSpawnerObject>().spawnDatas[0].SpawnRate = new AnimationCurve(new Keyframe(0, 20), new Keyframe(1, 20), new Keyframe(2, 60));
                // At a steady 20 a minute across the first minute, 61 seconds give exactly 20
                // Greengos; each other kind present counts 3.
                game.Run("wait 61");
                var spawned = Object.FindObjectsOfType<MobComponent>().GroupBy(m => m.TypeOfMob).ToDictionary(g => g.Key, g => g.Count());
                Assert.Equal(20, spawned[TypeOfMob.Moon_1Greengo]);
                Assert.All(spawned.Where(p => p.Key != TypeOfMob.Moon_1Greengo), p => Assert.Equal(3, p.Value));

                var runTime = MobsManager.Instance.RunTime;
                // Pause stops the run clock, so no spawn time passes and the mob count stays at 41
                // through thirty seconds.
                game.Run("tap Pause", "wait 30");
                Assert.Equal(runTime, MobsManager.Instance.RunTime);
                Assert.Equal(41, Object.FindObjectsOfType<MobComponent>().Length);
            }
        }
    }
}
