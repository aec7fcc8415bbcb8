/*
 * A button that marks the current mission's location unlocked, sets every mission in it to
 * Progress 0 so that all are unlocked, and reloads the scene. The button hides itself in Start,
 * and nothing here saves.
 */
namespace Altevel
{
    public class MissionManagerUnlocker : AutocacheButton
    {
        // Use this for initialization
        private void Start()
        {
            this.cachedComponent.gameObject.SetActive(false);

        }

        protected override void OnButtonClick()
        {
            var locationName = Singleton<MissionManager>.Instance.CurrentMissionInfo.LocationName;
            var location = Singleton<MissionManager>.Instance.GetLocation(locationName);
            location.IsUnlocked = true;
            foreach (MissionInfo missionInfo in location.Infos)
            {
                missionInfo.Progress = 0;
            }
            AmSceneManager.ReloadScene();

        }


    }
}
