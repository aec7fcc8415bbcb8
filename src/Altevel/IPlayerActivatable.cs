namespace Altevel
{
    /// <summary>
    /// A pickup effect that the player registers through Player.Pick and Player.Remove.
    /// </summary>
    public interface IPlayerActivatable
    {
    }
}
