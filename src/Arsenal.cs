/*
 * Hands out weapons found among the children of weaponArsenal and takes them back. GetWeapon
 * activates the first child of the requested type, and ReturnWeapon clears its state and
 * deactivates it. Nothing marks a weapon as in use, so every request for a type returns the same
 * instance.
 */
using System.Collections.Generic;
using Singleton;
using UnityEngine;

[SingletonPrefab("Arsenal", false)]
public class Arsenal : Singleton<Arsenal>
{
    public GameObject weaponArsenal;

    private WeaponComponent[] weapons;
    public WeaponComponent[] Weapons
    {
        get
        {
            // The search repeats while the cache is null or empty. It includes inactive children
            // because returned weapons are kept disabled.
            if (weapons == null || weapons.Length == 0)
            {
                weapons = weaponArsenal.GetComponentsInChildren<WeaponComponent>(true);
            }
            return weapons;
        }
    }

    public WeaponComponent GetWeapon(TypeOfWeapon weaponType)
    {
        foreach(var weapon in Weapons)
        {
            if (weapon.WeaponType != weaponType)
            {
                continue;
            }

            weapon.gameObject.SetActive(true);
            return weapon;
        }
        Altevel.Logger.LogErrorFormat("'{0}' can't find weapon typeof'{1}'", this, weaponType);
        return null;
    }

    public void ReturnWeapon(WeaponComponent weapon)
    {
        if (weapon == null)
        {
            return;
        }

        weapon.IsFiring = false;
        // The new empty list goes through the Bonuses setter, which clears stat modifiers and
        // recomputes stats from the player.
        weapon.Bonuses = new List<GameSystems.Effects.IBonus>();
        weapon.Ammo.Value = weapon.Ammo.Max;
        weapon.gameObject.SetActive(false);
    }
}
