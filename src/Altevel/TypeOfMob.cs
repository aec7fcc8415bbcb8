namespace Altevel
{
    /// <summary>
    /// The kinds of mob. Each name is also the name of the mob's prefab in Resources. The values
    /// run 0..n-1 with no gaps, because the statistics index the enum names by the value.
    /// </summary>
    public enum TypeOfMob
    {
        Moon_1Greengo,
        Moon_2Mozg,
        Moon_3Sponge,
        Moon_4Crabs,
        Moon_5Roller,
        Moon_6Robot,
        Moon_7Veget,
        Moon_8Worm
    }
}
