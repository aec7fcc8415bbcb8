namespace Altevel
{
    /// <summary>
    /// The state of a mission task. A task starts Active and ends Completed or Failed.
    /// </summary>
    public enum StateOfTask
    {
        Active,
        Completed,
        Failed
    }
}
