namespace Altevel
{
    /// <summary>
    /// A pickup effect shown on the bonus HUD by its name.
    /// </summary>
    public interface IBonus : IPlayerActivatable, IMonoInterface
    {
        string GetName();
    }
}
