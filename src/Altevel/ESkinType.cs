namespace Altevel
{
    /// <summary>
    /// The skins the player can wear. Each name is also the Resources name of the skin's
    /// SkinComponent prefab and its localisation key.
    /// </summary>
    public enum ESkinType
    {
        Default,
        Human,
        _CharAstro
    }
}
