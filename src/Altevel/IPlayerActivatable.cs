namespace Altevel
{
    /// <summary>
    /// A pickup effect that acts on the player when activated; the lasting ones register through
    /// Player.Pick and Player.Remove.
    /// </summary>
    public interface IPlayerActivatable
    {
        void Activate(Player player);
    }
}
