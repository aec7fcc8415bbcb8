/*
 * A button that resets the location of the mission selected in MissionSelector. It marks the
 * location unlocked, sets every mission's Progress to -1 and the first to 0, then reloads the
 * scene. Nothing here calls MissionManager.Save, and Start hides the button.
 */
using System.Linq;

namespace Altevel
{

    public class MissionManagerClear : AutocacheButton
    {
        // Use this for initialization
        private void Start()
        {
            cachedComponent.gameObject.SetActive(false);

        }

        protected override void OnButtonClick()
        {
            var locationName = Singleton<MissionSelector>.Instance.SelectedMission.LocationName;
            var location = Singleton<MissionManager>.Instance.GetLocation(locationName);
            location.IsUnlocked = true;
            foreach (MissionInfo missionInfo in location.Infos)
            {
                missionInfo.Progress = -1;
            }

            location.Infos.FirstOrDefault().Progress = 0;
            AmSceneManager.ReloadScene();

        }




    }
}
