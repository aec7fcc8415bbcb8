using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>The main menu: Play (the game-mode popup), Settings (the settings popup) and a tip.</summary>
    public static class MainMenuScene
    {
        /// <summary>The phrase key of the tip shown under the menu.</summary>
        public const string Tip = "TipShootAndMove";

        public static void Build()
        {
            new GameObject("AmSettings").AddComponent<AmSettings>();
            new GameObject("TimeScaleInitializer").AddComponent<TimeScaleInitializer>();
            var tips = new GameObject("TipsManager").AddComponent<TipsManager>();
            tips.Tips = new[] { Tip };

            var canvas = Ui.Object("Canvas", null).transform;
            Ui.Button("Play", canvas).gameObject.AddComponent<GuiPlayButton>();
            Ui.Button("Settings", canvas).onClick.AddListener(() => Singleton<SettingsPopup>.Instance.Show());
            Ui.Text("Tip", canvas, "").gameObject.AddComponent<GuiTipText>();
            Ui.Text("Progress", canvas, "").gameObject.AddComponent<GUI_GameProgressText>().PreText = "Progress";
            MenuStoreParts.Build(canvas);
            SocialPrefabs.BuildMenuButtons(canvas);
        }
    }
}
