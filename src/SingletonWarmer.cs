/*
 * Reads two singleton Instance properties in Awake and discards the results, so any lazy creation
 * happens at that point.
 */
using UnityEngine;
using GameSystems.Achievements;
using Singleton;
using SqLite;

public class SingletonWarmer : MonoBehaviour
{
    protected virtual void Awake()
    {
        var test = Singleton<AchievUIManager>.Instance;
        var test2 = Singleton<SqDataService>.Instance;
    }
}
