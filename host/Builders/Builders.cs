/*
 * Registers with EngineHost every scene builder and every named prefab builder, all at once. Each
 * battle-zone scene name is a location's first element plus BattlezoneSuffix, and all of these
 * scenes share one builder. The grouped Register methods that follow add their own names in turn.
 */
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
            foreach (var location in MissionManagerPrefab.Locations)
            {
                // This registers one scene per location, and BattlezoneScene.Build builds all of
                // them.
                EngineHost.RegisterScene(location[0] + AmSceneManager.BattlezoneSuffix, BattlezoneScene.Build);
            }
            EngineHost.RegisterResource("[Popup]Settings", SettingsPopupPrefab.Build);
            EngineHost.RegisterResource("[Popup]SelectMode", SelectModePopupPrefab.Build);
            EngineHost.RegisterResource("[Resource]MissionManager", MissionManagerPrefab.Build);
            EngineHost.RegisterResource("Arsenal", ArsenalPrefab.Build);
            // Each of these classes registers its own resource names.
            SkinPrefabs.Register();
            StorePrefabs.Register();
            MobPrefabs.Register();
            BattlezoneLoot.Register();
            AdPrefabs.Register();
            StatisticsPrefabs.Register();
            MissionScenes.Register();
            SocialPrefabs.Register();
        }
    }
}
