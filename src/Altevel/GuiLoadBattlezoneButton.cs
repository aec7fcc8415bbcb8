/*
 * Button that loads the battlezone for the location of the mission currently selected in the
 * MissionSelector singleton.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiLoadBattlezoneButton : AutocacheButton
    {
        protected override void OnButtonClick()
        {
            AmSceneManager.LoadBattlezone(Singleton<MissionSelector>.Instance.SelectedMission.LocationName);
        }
    }
}
