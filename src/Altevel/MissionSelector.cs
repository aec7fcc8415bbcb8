namespace Altevel
{
    /// <summary>
    /// The mission the map's buttons act on: MissionManager's current mission (the furthest opened
    /// one, or the one started last).
    /// </summary>
    public class MissionSelector : Singleton<MissionSelector>
    {
        public MissionInfo SelectedMission
        {
            get { return Singleton<MissionManager>.Instance.CurrentMissionInfo; }
        }
    }
}
