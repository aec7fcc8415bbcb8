namespace Altevel
{
    /// <summary>
    /// A mission on the map: it can be started while it is open. Its overlays tell a locked
    /// location (coming soon) from a locked mission (not enough progress).
    /// </summary>
    public class GuiStartMissionButton : AutocacheButton
    {
        public string LocationName;
        public int MissionIndex;

        private MissionInfo Mission
        {
            get { return Singleton<MissionManager>.Instance.GetMissionInfo(LocationName, MissionIndex); }
        }

        private void Start()
        {
            var overlays = GetComponent<GUI_ButtonController>();
            cachedComponent.interactable = Mission.IsUnlocked;
            if (!Singleton<MissionManager>.Instance.GetLocation(LocationName).IsUnlocked)
                overlays.ShowComingSoon();
            else if (!Mission.IsUnlocked)
                overlays.ShowNotEnoughProgress();
            else
                overlays.ShowActiveButton();
        }

        protected override void OnButtonClick()
        {
            Singleton<MissionManager>.Instance.StartMission(Mission);
        }
    }
}
