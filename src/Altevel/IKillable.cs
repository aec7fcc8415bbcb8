namespace Altevel
{
    /// <summary>
    /// A damage receiver that can die: the player, mobs and destructible objects.
    /// </summary>
    public interface IKillable : IDamageReceiver, IMonoInterface
    {
        event TypedEventHandler<IKillable, IDamageDealer> Killed;

        bool IsAlive { get; }
    }
}
