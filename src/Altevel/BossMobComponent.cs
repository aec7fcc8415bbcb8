namespace Altevel
{
    /// <summary>
    /// A boss: a mob that the boss missions look for.
    /// </summary>
    public class BossMobComponent : MobComponent
    {
    }
}
