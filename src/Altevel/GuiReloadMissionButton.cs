/*
 * Button that restarts the current mission by passing MissionManager's own CurrentMissionInfo back
 * to StartMission.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiReloadMissionButton : AutocacheButton
    {
        protected override void OnButtonClick()
        {
            Singleton<MissionManager>.Instance.StartMission(Singleton<MissionManager>.Instance.CurrentMissionInfo);
        }
    }
}
