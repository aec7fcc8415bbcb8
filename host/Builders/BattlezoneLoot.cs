using System;
using System.Collections.Generic;
using Altevel;
using GameSystems;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The loot, bonuses and perks of the battle zone: the bonus objects under the BonusManager, a pickup prefab
    /// for each bonus and weapon, the drop groups, the bonus HUD and the perk popup.
    /// </summary>
    public static class BattlezoneLoot
    {
        private static readonly string[] BonusLoot =
        {
            "LootSpeed", "LootDamage", "LootFireRate", "LootPenetration", "LootInvulnerability", "LootSuperShield", "LootNapalm",
        };

        /// <summary>The pickup prefabs (each carrying its effect), loaded by name as the drop groups reference them.</summary>
        public static void Register()
        {
            EngineHost.RegisterResource("LootSpeed", () => Pickup(StatBonus("Speed", TypeOfStat.Speed, 50)));
            EngineHost.RegisterResource("LootDamage", () => Pickup(StatBonus("Damage", TypeOfStat.Damage, 100)));
            EngineHost.RegisterResource("LootFireRate", () => Pickup(StatBonus("FireRate", TypeOfStat.FireRate, 100)));
            EngineHost.RegisterResource("LootPenetration", () => Pickup(Bonus<PenetratingBullets>(null, "Penetration", 10)));
            EngineHost.RegisterResource("LootInvulnerability", () => Pickup(Bonus<Invulnerability>(null, "Invulnerability", 3)));
            EngineHost.RegisterResource("LootSuperShield", () =>
            {
                var shield = Bonus<SuperShield>(null, "SuperShield", 10);
                shield.GetComponent<CircleCollider2D>().isTrigger = true;
                shield.GetComponent<CircleCollider2D>().radius = 2f;
                shield.Power = 3f;
                return Pickup(shield);
            });
            // The napalm is active in its pickup, so that it has found the camera before it goes off.
            EngineHost.RegisterResource("LootNapalm", () =>
            {
                var napalm = Ui.Object("Napalm", Ui.Prefab("LootNapalm").transform).AddComponent<Napalm>();
                napalm.BazookaExplosion = Resources.Load<GameObject>("BazookaExplosion");
                return Pickup(napalm);
            });
            EngineHost.RegisterResource("BazookaExplosion", Explosion);
            foreach (TypeOfWeapon type in Enum.GetValues(typeof(TypeOfWeapon)))
            {
                // A weapon pickup is its own effect.
                EngineHost.RegisterResource("Loot" + type, () =>
                {
                    var pickup = Ui.Prefab("Loot" + type);
                    pickup.AddComponent<WeaponSwitcher>().WeaponType = type;
                    return Pickup(pickup, pickup);
                });
            }
        }

        public static void Build(Transform canvas, Player player, Afterpause afterpause)
        {
            // The bonus that the game grants by itself (after a revive).
            var bonuses = Ui.Object("Bonuses", null);
            bonuses.AddComponent<BonusManager>();
            Bonus<Invulnerability>(bonuses.transform, "Invulnerability", 3);

            var loot = Ui.Object("Loot", null);
            var weapons = new List<LootPickup>();
            foreach (TypeOfWeapon type in Enum.GetValues(typeof(TypeOfWeapon)))
            {
                weapons.Add(Resources.Load<LootPickup>("Loot" + type));
            }
            var grouped = loot.AddComponent<DropManagerGrouped>();
            grouped.Groups.Add(Group(loot.transform, "BonusLoot", 0.15f, new List<ILootable>(Array.ConvertAll(BonusLoot, Resources.Load<LootPickup>))));
            var weaponGroup = Group(loot.transform, "WeaponLoot", 0.02f, weapons.ConvertAll(p => (ILootable)p));
            grouped.Groups.Add(weaponGroup);
            loot.AddComponent<DropManager>().WeaponPickups = weapons;
            // Weapons drop more often until the first one has dropped.
            loot.AddComponent<ProbabilityModifier>().TargetGroup = weaponGroup;
            var dropper = loot.AddComponent<SpecialWeaponDropper>();
            dropper.Weapon = TypeOfWeapon._WeaponRifle;
            dropper.Position = new Vector2(2, 2);
            dropper.Delay = 15f;

            BuildBonusesHud(canvas);
            BuildPerks(canvas, player, afterpause);
        }

        /// <summary>An inactive bonus object with its duration and its icon for the HUD (in a new pickup when no parent is given).</summary>
        private static T Bonus<T>(Transform parent, string name, float duration) where T : Component
        {
            var go = Ui.Object(name, parent != null ? parent : Ui.Prefab("Loot" + name).transform);
            go.SetActive(false);
            go.AddComponent<TimedActivator>().Duration = duration;
            go.AddComponent<GUIContainer>().IcoUI = Resources.Load<Sprite>("Bonus" + name);
            return go.AddComponent<T>();
        }

        private static StatModifier StatBonus(string name, TypeOfStat stat, float percent)
        {
            var modifier = Bonus<StatModifier>(null, name, 10);
            modifier.Name = name;
            modifier.Stat = stat;
            modifier.Magnitude = percent;
            return modifier;
        }

        /// <summary>The pickup prefab that carries the effect.</summary>
        private static GameObject Pickup(Component effect)
        {
            return Pickup(effect.transform.parent.gameObject, effect.gameObject);
        }

        private static GameObject Pickup(GameObject go, GameObject effect)
        {
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(go.name + "/Sprite");
            var collider = go.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = 0.3f;
            go.AddComponent<LootPickup>().Effect = effect;
            go.AddComponent<RotationRandomizer>();
            go.SetActive(true);
            return go;
        }

        private static LootProbabilityGroup Group(Transform parent, string name, float probability, List<ILootable> loot)
        {
            var group = Ui.Object(name, parent).AddComponent<LootProbabilityGroup>();
            group.Probability = probability;
            group.LootCollection = loot;
            return group;
        }

        /// <summary>The napalm's blast: a shell standing still that blows up on the first mob it touches.</summary>
        private static Object Explosion()
        {
            var blast = ArsenalPrefab.BulletPrefab<ExplosiveBulletComponent>("BazookaExplosion");
            blast.GetComponent<CircleCollider2D>().radius = 1f;
            blast.HitMask = LayerMask.GetMask("Mobs", "FlyMobs");
            blast.Damage = 100;
            blast.Radius = 1.5f;
            blast.TTL = 1f;
            blast.gameObject.SetActive(true);
            return blast.gameObject;
        }

        /// <summary>Four panels, each an icon with a draining bar, shown while a timed bonus lasts.</summary>
        private static void BuildBonusesHud(Transform canvas)
        {
            var hud = Ui.Object("BonusesHud", canvas).AddComponent<GUI_BonusesController>();
            hud.BonusPanels = new List<GUI_Bonus>();
            for (int i = 1; i <= 4; i++)
            {
                var panel = Ui.Object("Bonus" + i, hud.transform);
                panel.SetActive(false);
                var bonus = panel.AddComponent<GUI_Bonus>();
                bonus.BonusImage = Ui.Object("Icon", panel.transform).AddComponent<Image>();
                bonus.BonusBar = Ui.Object("Bar", panel.transform).AddComponent<Image>();
                hud.BonusPanels.Add(bonus);
            }
        }

        /// <summary>
        /// The perks with their manager, and the popup that offers two of them: the button that opens it (pressed
        /// by the code, hidden once pressed) and a button per offered perk with its icon and level bar.
        /// </summary>
        private static void BuildPerks(Transform canvas, Player player, Afterpause afterpause)
        {
            var manager = Ui.Object("Perks", null).AddComponent<PerksManager>();
            manager.Player = player;
            manager.Perks = new List<Perk>
            {
                Perk(manager.transform, "PerkSpeed", TypeOfStat.Speed),
                Perk(manager.transform, "PerkDamage", TypeOfStat.Damage),
                Perk(manager.transform, "PerkFireRate", TypeOfStat.FireRate),
                Perk(manager.transform, "PerkReload", TypeOfStat.ReloadSpeed),
            };

            var gui = Ui.Object("PerksGui", canvas).AddComponent<GUI_Perks>();
            gui.Afterpause = afterpause;
            var button = Ui.Button("PerkButton", gui.transform);
            button.gameObject.SetActive(false);
            button.onClick.AddListener(gui.ShowPerksButton);
            button.onClick.AddListener(() => button.gameObject.SetActive(false));
            gui.PerkSelectionButton = button.gameObject;
            var popup = Ui.Object("[Popup]Perks", gui.transform);
            popup.SetActive(false);
            gui.PerkSelectionPopup = popup;
            gui.PerkPanels = new GameObject[2];
            for (int i = 0; i < gui.PerkPanels.Length; i++)
            {
                int index = i;
                var panel = Ui.Button("Perk" + (i + 1), popup.transform);
                panel.onClick.AddListener(() => gui.SelectionButtonPressed(index));
                Ui.Object("PerkImage", panel.transform).AddComponent<Image>();
                Ui.Object("ProgressBar", panel.transform).AddComponent<Image>();
                gui.PerkPanels[i] = panel.gameObject;
            }
        }

        /// <summary>A perk: +10% of the stat for each time it is taken.</summary>
        private static Perk Perk(Transform parent, string name, TypeOfStat stat)
        {
            var go = Ui.Object(name, parent);
            go.SetActive(false);
            var perk = go.AddComponent<Perk>();
            perk.SetName(name);
            perk.Stat = stat;
            perk.Magnitude = 10;
            perk.Sprite = Resources.Load<Sprite>(name);
            return perk;
        }
    }
}
