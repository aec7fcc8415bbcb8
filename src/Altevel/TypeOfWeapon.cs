namespace Altevel
{
    /// <summary>
    /// The 13 weapons. The names are also localisation keys, and the value drives the player's
    /// animator blend.
    /// </summary>
    public enum TypeOfWeapon
    {
        _WeaponGun,
        _WeaponRifle,
        _WeaponBazooka,
        _WeaponMachinegun,
        _WeaponShotgun,
        _WeaponRevolver,
        _WeaponUzi,
        _WeaponBrowning,
        _WeaponSuperRifle,
        _WeaponSuperMachinegun,
        _WeaponPompgun,
        _WeaponCannon,
        _WeaponElectrogun
    }
}
