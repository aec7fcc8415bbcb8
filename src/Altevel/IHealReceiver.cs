namespace Altevel
{
    /// <summary>
    /// Anything that can be healed.
    /// </summary>
    public interface IHealReceiver
    {
    }
}
