namespace Altevel
{
    /// <summary>
    /// The source of a heal, passed along with HealReceived.
    /// </summary>
    public interface IHealer
    {
    }
}
