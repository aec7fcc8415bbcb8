using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>"[Popup]SelectMode": the game modes (the map of missions, the battle zone), a tip and Close.</summary>
    public static class SelectModePopupPrefab
    {
        public static Object Build()
        {
            var root = Ui.Prefab("[Popup]SelectMode");
            root.AddComponent<SelectModePopup>();
            var windows = root.AddComponent<GuiWindowManager>();
            var t = root.transform;
            Ui.Button("Missions", t).gameObject.AddComponent<GuiLoadMapButton>();
            Ui.Button("Battlezone", t).gameObject.AddComponent<GuiLoadBattlezoneButton>();
            Ui.Text("Tip", t, "").gameObject.AddComponent<GuiTipText>();
            OnClick.Add(Ui.Button("Close", t), windows, "Hide");
            return root;
        }
    }
}
