namespace GameSystems.Achievements
{
    /// <summary>
    /// The badge of an achievement; the values run 0..3 in this order (Badge++ steps up).
    /// </summary>
    public enum TypeOfBadge
    {
        None,
        Bronze,
        Silver,
        Gold
    }
}
