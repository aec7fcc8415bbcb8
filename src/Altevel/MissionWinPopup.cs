/*
 * Singleton popup that opens through WindowManager, then hands the MissionInfo to the first
 * GuiRewardOnMission among its children, searching inactive ones too.
 */
using UnityEngine;

namespace Altevel
{
    [SingletonPrefab("[Popup]MissionWinPopup")]
    public class MissionWinPopup : Singleton<MissionWinPopup>
    {
        public void Show(MissionInfo info)
        {
            Singleton<WindowManager>.Instance.Show(this.gameObject);
            var guiReward = GetComponentInChildren<GuiRewardOnMission>(true);
            guiReward.SetData(info);
        }
    }
}
