namespace Altevel
{
    /// <summary>
    /// The kind of a mission's main objective, one per kind of MissionTask. Each name is also the
    /// localisation key of the mission's description (MissionInfo.GetMissionDescription).
    /// </summary>
    public enum TypeOfMission
    {
        _KillMobs,
        _CollectItems,
        _DestroySpawners,
        _KillBosses,
        _StayAlive,
        _ProtectObjects,
        _RecoverObjects
    }
}
