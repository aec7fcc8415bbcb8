/*
 * Holds every WeaponComponent under this singleton prefab, hands one out by weapon type and takes
 * it back. The weapon list is found lazily on first access to Weapons, and each weapon is set up
 * once from WeaponInfoManager data. GetWeapon activates a matching child, and ReturnWeapon resets
 * and deactivates it.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("Arsenal")]
    public class Arsenal : Singleton<Arsenal>
    {
        private WeaponComponent[] weapons;

        public WeaponComponent[] Weapons
        {
            get
            {
                if (weapons == null || weapons.Length == 0)
                {
                    // Passing true includes inactive children, which matters because returned
                    // weapons are deactivated. The field is assigned before SetupWeapons runs
                    // because SetupWeapons reads Weapons again and gets this array back.
                    weapons = GetComponentsInChildren<WeaponComponent>(true);
                    SetupWeapons();
                }
                return weapons;
            }
        }

        private void SetupWeapons()
        {
            foreach (var weapon in Weapons)
            {
                var data = Singleton<WeaponInfoManager>.Instance.GetWeaponData(weapon.WeaponType);
                weapon.Setup(data);
            }
        }

        public WeaponComponent GetWeapon(TypeOfWeapon weaponType)
        {
            foreach (var weapon in Weapons)
            {
                if (weapon.WeaponType != weaponType) continue;
                // Only the first weapon of the requested type is activated, and the firing flag on
                // its animator is cleared.
                weapon.gameObject.SetActive(true);

                var weaponAnimator = weapon.GetComponent<Animator>();
                if (weaponAnimator.enabled)
                {
                    weaponAnimator.SetBool("isFiring", false);
                }
                return weapon;
            }

            return null;
        }

        public void ReturnWeapon(WeaponComponent weapon)
        {
            if (weapon == null)
            {
                return;
            }
            // Puts the weapon back into an idle state with full ammo before deactivation, so the
            // next GetWeapon gets it ready to fire.
            weapon.IsFiring = false;
            weapon.Reset();
            weapon.Ammo.Value = weapon.Ammo.Max;
            weapon.gameObject.SetActive(false);
            weapon.IsFireAnimationPlaying = false;
        }
    }
}
