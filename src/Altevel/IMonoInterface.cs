using UnityEngine;

/// <summary>
/// Gives an object reached through one of its interfaces access to its GameObject.
/// </summary>
public interface IMonoInterface
{
    GameObject gameObject { get; }
}
