/*
 * Fills the cached Text with the current mission's description each time the object is enabled, so
 * it shows the mission current at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class GuiMissionTaskHelp : AutocacheBehaviour<Text>
    {
        private void OnEnable()
        {
            cachedComponent.text = Singleton<MissionManager>.Instance.CurrentMissionInfo.GetMissionDescription();
        }   
    }
}
