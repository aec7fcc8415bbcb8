using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>Registers the builder of every scene the code loads and every prefab it loads by name.</summary>
    public static class Builders
    {
        public static void RegisterAll()
        {
            EngineHost.RegisterScene(AmSceneManager.MainMenuScene, MainMenuScene.Build);
            EngineHost.RegisterScene(AmSceneManager.MapScene, MapScene.Build);
            foreach (var location in BattlezoneScene.Locations)
            {
                EngineHost.RegisterScene(location + AmSceneManager.BattlezoneSuffix, BattlezoneScene.Build);
            }
            EngineHost.RegisterResource("[Popup]Settings", SettingsPopupPrefab.Build);
            EngineHost.RegisterResource("[Popup]SelectMode", SelectModePopupPrefab.Build);
        }
    }
}
