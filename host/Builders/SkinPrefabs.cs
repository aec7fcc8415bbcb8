/*
 * Registers the skin manager resource and one resource per ESkinType value, named after that
 * value. The manager holds three SkinData entries that pair a skin with a market id and, for two
 * of them, a weapon and stat coefficients. Each skin prefab is an empty rig: an Animator, a
 * SkinComponent, and empty child bones named for SkinComponent's lookups.
 */
using System;
using Altevel;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>"[Resource]SkinManager" with the skins' data, and one blank skin prefab per ESkinType, named after it.</summary>
    public static class SkinPrefabs
    {
        public static void Register()
        {
            EngineHost.RegisterResource("[Resource]SkinManager", BuildManager);
            // name is declared inside the loop, so each registered lambda builds the skin it was
            // registered for.
            foreach (ESkinType skin in Enum.GetValues(typeof(ESkinType)))
            {
                var name = skin.ToString();
                EngineHost.RegisterResource(name, () => BuildSkin(name));
            }
        }

        private static Object BuildManager()
        {
            var root = Ui.Prefab("[Resource]SkinManager");
            // Human sets only its skin and market id. The other two also set a weapon and one or
            // two SkinCoefficient values, each tagged with the TypeOfStat it applies to.
            root.AddComponent<SkinManager>().Skins = new[]
            {
                new SkinData { Skin = ESkinType.Human, MarketId = "skin_human" },
                new SkinData
                {
                    Skin = ESkinType.Default, MarketId = "skin_default", WeaponType = TypeOfWeapon._WeaponShotgun,
                    Speed = new SkinCoefficient(TypeOfStat.Speed, 25),
                },
                new SkinData
                {
                    Skin = ESkinType._CharAstro, MarketId = "skin_astro", WeaponType = TypeOfWeapon._WeaponRifle,
                    Health = new SkinCoefficient(TypeOfStat.Health, 50), FireRate = new SkinCoefficient(TypeOfStat.FireRate, 20),
                },
            };
            root.SetActive(true);
            return root;
        }

        /// <summary>The skin's graphics: the bones that SkinComponent looks up by name; the Arsenal goes under "Weapons".</summary>
        private static Object BuildSkin(string name)
        {
            var root = Ui.Prefab(name);
            root.AddComponent<Animator>();
            root.AddComponent<SkinComponent>();
            // The bones are empty objects; only their names matter, since SkinComponent finds them
            // by name.
            foreach (var bone in new[] { "LeftHand", "LeftHand1", "RightHand", "Weapons" })
            {
                Ui.Object(bone, root.transform);
            }
            root.SetActive(true);
            return root;
        }
    }
}
