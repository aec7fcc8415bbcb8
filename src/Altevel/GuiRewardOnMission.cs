using UnityEngine.UI;

namespace Altevel
{
    /// <summary>
    /// The reward line of the mission win popup: the amount the finished mission pays.
    /// </summary>
    public class GuiRewardOnMission : AutocacheBehaviour<Text>
    {
        public void SetData(MissionInfo info)
        {
            this.cachedComponent.text = info.GetRewardCount().ToString();
        }
    }
}
