namespace Altevel
{
    /// <summary>
    /// The player stats that skins, stat modifiers and perks change.
    /// </summary>
    public enum TypeOfStat
    {
        Speed,
        Health,
        Defence,
        Damage,
        FireRate,
        ReloadSpeed,
        Ammo,
        Fortune
    }
}
