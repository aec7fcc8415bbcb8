using System;

namespace Altevel
{
    /// <summary>
    /// Balance data of one weapon: the first location where the shop offers it, a damage rating
    /// for the shop bar, shots per second and reload seconds.
    /// </summary>
    [Serializable]
    public class WeaponInfo
    {
        public TypeOfWeapon Weapon;
        public int LocationIndex;
        public float Effectiveness;
        public float FireRate;
        public float ReloadTime;

        public WeaponInfo(TypeOfWeapon weapon, int locationIndex, float effectiveness, float fireRate, float reloadTime)
        {
            this.Weapon = weapon;
            this.LocationIndex = locationIndex;
            this.Effectiveness = effectiveness;
            this.FireRate = fireRate;
            this.ReloadTime = reloadTime;
        }
    }
}
