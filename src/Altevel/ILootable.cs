namespace Altevel
{
    /// <summary>
    /// An item that a drop manager can drop on the field: the pickup prefab that its loot groups hold.
    /// </summary>
    public interface ILootable : IMonoInterface
    {
    }
}
