/*
 * Loads a skin prefab, attaches it and the Arsenal to the player, and turns the skin's percent
 * bonuses into stat multipliers. ApplySkin builds the visual hierarchy and animators, then
 * ApplyData sets each player parameter's SkinCoef and the skin's weapon. maxValues holds, for each
 * stat, the largest bonus among all Skins as a fraction, filled in Awake. IsSkinOpened checks
 * ownership through the Soomla store.
 */
using System.Linq;
using Altevel.AlienMassacreStore;
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Resource]SkinManager")]
    public class SkinManager : Singleton<SkinManager>
    {
        public int HealthBase = 100;
        public float SpeedBase = 2;

        public SkinData[] Skins = new SkinData[0];

        private const float maxVal = 1.5f;
        /// <summary>
        /// Shared by all instances and addressed by position in InitMaxValues, so the order of
        /// these entries must not change. Ammo and Defence keep 1.5 because no skin defines them.
        /// </summary>
        private static readonly SkinCoefficient[] maxValues = new[]
        {
            new SkinCoefficient(TypeOfStat.Ammo, maxVal),
            new SkinCoefficient(TypeOfStat.Damage, maxVal),
            new SkinCoefficient(TypeOfStat.Defence, maxVal),
            new SkinCoefficient(TypeOfStat.FireRate, maxVal),
            new SkinCoefficient(TypeOfStat.Fortune, maxVal),
            new SkinCoefficient(TypeOfStat.Health, maxVal),
            new SkinCoefficient(TypeOfStat.ReloadSpeed, maxVal),
            new SkinCoefficient(TypeOfStat.Speed, maxVal)
        };

        protected override void Awake()
        {
            base.Awake();
            InitMaxValues();
        }

        private void InitMaxValues()
        {
            // Skins must not be empty, since Max throws on an empty sequence. A largest Damage
            // bonus of 30 becomes 0.3.
            maxValues[1].Value = Skins.Max(x => x.Damage.Value) / 100f;
            maxValues[3].Value = Skins.Max(x => x.FireRate.Value) / 100f;
            maxValues[4].Value = Skins.Max(x => x.Luck.Value) / 100f;
            maxValues[5].Value = Skins.Max(x => x.Health.Value) / 100f;
            maxValues[6].Value = Skins.Max(x => x.ReloadSpeed.Value) / 100f;
            maxValues[7].Value = Skins.Max(x => x.Speed.Value) / 100f;
        }
        
        public void ActivateSkin(ESkinType skinType)
        {
            var player = Singleton<Player>.Instance;
            ApplySkin(skinType, player);
        }
        
        public SkinData GetData(ESkinType skinType)
        {
            // Returns null when no entry matches the type.
            return Skins.FirstOrDefault(x => x.Skin == skinType);
        }
        
        public float GetSkinValue(TypeOfStat statType)
        {
            var player = Singleton<Player>.Instance;
            return GetSkinValue(statType, player.PlayerSkin);
        }

        public float GetSkinValue(TypeOfStat statType, ESkinType skinType)
        {
            var skin = GetData(skinType);

            // The skin must be listed in Skins. A 20 percent bonus yields 0.2, and stats without a
            // coefficient yield 0.
            foreach (var coefficient in skin.Coefficients)
            {
                if (coefficient.StatType != statType) continue;
                return coefficient.Value / 100f;
            }

            return 0;
        }

        public static float GetMaxValue(TypeOfStat stat)
        {
            // First throws if the stat has no entry in maxValues.
            return maxValues.First(x => x.StatType == stat).Value;
        }

        private void ApplyData(ESkinType skinType, Player player)
        {
            var skin = GetData(skinType);
            
            foreach (var parameter in player.Parameters)
            {
                var coefficient = skin.Coefficients.FirstOrDefault(x => x.StatType == parameter.StatType);
                // Stats the skin does not define get a neutral multiplier of 1, except Defence,
                // which gets 0.
                if (coefficient == null)
                {
                    if (parameter.StatType == TypeOfStat.Defence)
                    {
                        parameter.SkinCoef = 0;
                    }
                    else
                    {
                        parameter.SkinCoef = 1;
                    }
                    continue;
                }

                // A 20 percent bonus gives a multiplier of 1.2, and a negative bonus lowers it
                // below 1.
                parameter.SkinCoef = 1f + coefficient.Value / 100f;
            }

            player.SetWeapon(skin.WeaponType);
        }

        public void ApplySkin(ESkinType skinType, Player player)
        {
            // The prefab is looked up in Resources by the enum name, so each ESkinType needs a
            // prefab with exactly that name.
            var instance = Instantiate(Resources.Load<SkinComponent>(skinType.ToString()));
            player.Health.SetDefaultValue(HealthBase);
            player.Speed.SetDefaultValue(SpeedBase);

            player.SkinComp = instance;

            var weapons = Singleton<Arsenal>.Instance.transform;

            // The shared Arsenal moves under the new skin's weapon mount, so the weapons are
            // placed at the skin's Weapons transform.
            weapons.SetParent(instance.WeaponsPosition);
            weapons.localPosition = Vector3.zero;

            // Passing false keeps the prefab's local transform values relative to the player.
            instance.transform.SetParent(player.transform, false);
            player.SetRotatableGraphics(instance.transform);
            instance.transform.localPosition = Vector3.zero;
            player.playerAC = instance.GetComponent<Animator>();
            // GetComponentsInChildren includes the root's own Animator, so the root is filtered
            // out to get the weapon animator.
            player.weaponAC = instance.GetComponentsInChildren<Animator>().FirstOrDefault(x => x.gameObject != instance.gameObject);

            // Stats and weapon are applied last, after the skin and animators are in place.
            ApplyData(skinType, player);
        }

        public bool IsSkinOpened(ESkinType skin)
        {
            if (skin == ESkinType.Human)
            {
                return true;
            }
            
            var data = GetData(skin);
            // Every skin except Human counts as owned only if its Soomla lifetime item has a
            // balance above zero.
            var itemByItemId = Soomla.Store.StoreInfo.GetItemByItemId(data.MarketId) as Soomla.Store.LifetimeVG;
            var count = itemByItemId.GetBalance();
            return count > 0;
        }
    }
}
