/*
 * Default balance rows are built in the field initializer; lookups read the list as it stands, and
 * GetMaxValue scales a weapon's value against the highest in the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Altevel
{
    /// <summary>
    /// The weapons' balance data, one entry per TypeOfWeapon.
    /// </summary>
    public class WeaponInfoManager : Singleton<WeaponInfoManager>
    {
        /// <summary>
        /// The order follows TypeOfWeapon, though lookups search by the Weapon field, not by index.
        /// </summary>
        public List<WeaponInfo> Weapons = new List<WeaponInfo>
        {
            new WeaponInfo(TypeOfWeapon._WeaponGun, 0, 10, 3, 1),
            new WeaponInfo(TypeOfWeapon._WeaponRifle, 0, 12, 6, 1.5f),
            new WeaponInfo(TypeOfWeapon._WeaponBazooka, 1, 60, 1, 2),
            new WeaponInfo(TypeOfWeapon._WeaponMachinegun, 0, 15, 10, 2),
            new WeaponInfo(TypeOfWeapon._WeaponShotgun, 0, 40, 1.5f, 1.5f),
            new WeaponInfo(TypeOfWeapon._WeaponRevolver, 1, 30, 2, 1.5f),
            new WeaponInfo(TypeOfWeapon._WeaponUzi, 1, 20, 12, 1.5f),
            new WeaponInfo(TypeOfWeapon._WeaponBrowning, 2, 35, 8, 2.5f),
            new WeaponInfo(TypeOfWeapon._WeaponSuperRifle, 2, 30, 7, 1.5f),
            new WeaponInfo(TypeOfWeapon._WeaponSuperMachinegun, 2, 35, 14, 2),
            new WeaponInfo(TypeOfWeapon._WeaponPompgun, 1, 55, 1.2f, 2),
            new WeaponInfo(TypeOfWeapon._WeaponCannon, 2, 80, 0.8f, 2.5f),
            new WeaponInfo(TypeOfWeapon._WeaponElectrogun, 2, 50, 2, 2)
        };

        public WeaponInfo GetWeaponData(TypeOfWeapon weapon)
        {
            // Returns the first row for the weapon, and throws when the list holds none.
            return Weapons.First(x => x.Weapon == weapon);
        }

        /// <summary>
        /// The largest value over all weapons, the full length of a shop bar: Damage is the
        /// effectiveness, ReloadSpeed the reload time.
        /// </summary>
        public float GetMaxValue(TypeOfStat stat)
        {
            // Only FireRate and ReloadSpeed have their own columns; every other stat, Damage
            // included, falls to effectiveness. With the default rows the maxima are 14 shots a
            // second, a 2.5 s reload and effectiveness 80. An empty list throws.
            switch (stat)
            {
                case TypeOfStat.FireRate:
                    return Weapons.Max(x => x.FireRate);
                case TypeOfStat.ReloadSpeed:
                    return Weapons.Max(x => x.ReloadTime);
                default:
                    return Weapons.Max(x => x.Effectiveness);
            }
        }
    }
}
