namespace Altevel
{
    /// <summary>
    /// Anything that deals damage: bullets, explosions and the mobs' attacks.
    /// </summary>
    public interface IDamageDealer : IMonoInterface
    {
    }
}
