namespace Altevel
{
    /// <summary>
    /// The skins the player can wear. Each name is also the Resources name of the skin's
    /// SkinComponent prefab and its localisation key. Human, always owned, is the first: the
    /// skin of a fresh install (AmSettings' default 0).
    /// </summary>
    public enum ESkinType
    {
        Human,
        Default,
        _CharAstro
    }
}
