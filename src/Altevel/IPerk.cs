namespace Altevel
{
    /// <summary>
    /// Marks a pickup effect as a perk; the player keeps perks in its Perks list.
    /// </summary>
    public interface IPerk
    {
    }
}
