using UnityEngine;
using UnityEngine.SceneManagement;

namespace Altevel
{
    /// <summary>
    /// Loads the game's scenes, resetting the time scale first (a pause leaves it at 0 and it
    /// carries across scenes). Scene names:
    ///   main menu            "MainMenu"
    ///   map of missions      "Map"
    ///   battle zone          location name + "Battlezone", e.g. "L1Battlezone"
    ///   mission              location name + mission name, e.g. "L1M3" (MissionInfo.Scene)
    /// </summary>
    public static class AmSceneManager
    {
        public const string MainMenuScene = "MainMenu";
        public const string MapScene = "Map";
        public const string BattlezoneSuffix = "Battlezone";

        public static void LoadMainMenu()
        {
            Load(MainMenuScene);
        }

        public static void LoadMap()
        {
            Load(MapScene);
        }

        public static void LoadBattlezone(string location)
        {
            Load(location + BattlezoneSuffix);
        }

        public static void LoadMission(string scene)
        {
            Load(scene);
        }

        public static void ReloadScene()
        {
            Load(SceneManager.GetActiveScene().name);
        }

        private static void Load(string scene)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(scene);
        }
    }
}
