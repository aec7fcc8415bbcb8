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
        public static void Build(Transform canvas, Player player, Afterpause afterpause)
        {
            var bonuses = Ui.Object("Bonuses", null);
            bonuses.AddComponent<BonusManager>();
            var pickups = new List<ILootable>
            {
                Pickup(StatBonus(bonuses.transform, "Speed", TypeOfStat.Speed, 50)),
                Pickup(StatBonus(bonuses.transform, "Damage", TypeOfStat.Damage, 100)),
                Pickup(StatBonus(bonuses.transform, "FireRate", TypeOfStat.FireRate, 100)),
                Pickup(Bonus<PenetratingBullets>(bonuses.transform, "Penetration", 10)),
                Pickup(Bonus<Invulnerability>(bonuses.transform, "Invulnerability", 3)),
            };
            var shield = Bonus<SuperShield>(bonuses.transform, "SuperShield", 10);
            shield.GetComponent<CircleCollider2D>().isTrigger = true;
            shield.GetComponent<CircleCollider2D>().radius = 2f;
            shield.Power = 3f;
            pickups.Add(Pickup(shield));
            var napalm = Ui.Object("Napalm", bonuses.transform).AddComponent<Napalm>();
            napalm.BazookaExplosion = Explosion();
            pickups.Add(Pickup(napalm));

            var loot = Ui.Object("Loot", null);
            var weapons = new List<LootPickup>();
            foreach (TypeOfWeapon type in Enum.GetValues(typeof(TypeOfWeapon)))
            {
                // A weapon pickup is its own effect.
                var pickup = Ui.Prefab("Loot" + type);
                pickup.AddComponent<WeaponSwitcher>().WeaponType = type;
                weapons.Add(Pickup(pickup, pickup));
            }
            var grouped = loot.AddComponent<DropManagerGrouped>();
            grouped.Groups.Add(Group(loot.transform, "BonusLoot", 0.15f, pickups));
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

        /// <summary>An inactive bonus object with its duration and its icon for the HUD.</summary>
        private static T Bonus<T>(Transform parent, string name, float duration) where T : Component
        {
            var go = Ui.Object(name, parent);
            go.SetActive(false);
            go.AddComponent<TimedActivator>().Duration = duration;
            go.AddComponent<GUIContainer>().IcoUI = Resources.Load<Sprite>("Bonus" + name);
            return go.AddComponent<T>();
        }

        private static StatModifier StatBonus(Transform parent, string name, TypeOfStat stat, float percent)
        {
            var modifier = Bonus<StatModifier>(parent, name, 10);
            modifier.Name = name;
            modifier.Stat = stat;
            modifier.Magnitude = percent;
            return modifier;
        }

        /// <summary>A pickup prefab lying on the ground that activates the bonus.</summary>
        private static LootPickup Pickup(Component bonus)
        {
            return Pickup(Ui.Prefab("Loot" + bonus.name), bonus.gameObject);
        }

        private static LootPickup Pickup(GameObject go, GameObject effect)
        {
            go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(go.name);
            var collider = go.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = 0.3f;
            var pickup = go.AddComponent<LootPickup>();
            pickup.Effect = effect;
            return pickup;
        }

        private static LootProbabilityGroup Group(Transform parent, string name, float probability, List<ILootable> loot)
        {
            var group = Ui.Object(name, parent).AddComponent<LootProbabilityGroup>();
            group.Probability = probability;
            group.LootCollection = loot;
            return group;
        }

        /// <summary>The napalm's blast: a shell standing still that blows up on the first mob it touches.</summary>
        private static GameObject Explosion()
        {
            var go = Ui.Prefab("BazookaExplosion");
            go.layer = LayerMask.NameToLayer("Bullets");
            go.AddComponent<Rigidbody2D>();
            var collider = go.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = 1f;
            go.AddComponent<Animator>();
            var blast = go.AddComponent<ExplosiveBulletComponent>();
            blast.HitMask = LayerMask.GetMask("Mobs", "FlyMobs");
            blast.Damage = 100;
            blast.Radius = 1.5f;
            blast.TTL = 1f;
            return go;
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
        /// by the code), a button per offered perk with its icon and level bar, and the auto-select.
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
            gui.PerkSelectionButton = button.gameObject;
            var popup = Ui.Object("[Popup]Perks", gui.transform);
            popup.SetActive(false);
            popup.AddComponent<GuiPerksAutoSelect>();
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
