/*
 * On Awake, reads a one-time "MenuState" key from PlayerPrefs and deletes it so it applies only
 * once. A value of "Records" opens the record menu in place of the main menu, and any other value
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameSystems.MainMenuGui
{
    public class GUI_MenuInitializer : MonoBehaviour
    {
        public GameObject MainMenu;
        public GameObject RecordMenu;
        private static Dictionary<string, int> sl;

        private void Awake()
        {
            if (PlayerPrefs.HasKey("MenuState"))
            {
                var menuState = PlayerPrefs.GetString("MenuState");
                PlayerPrefs.DeleteKey("MenuState");
                
                switch (menuState)
                {
                    case "Records":
                        {
                            MainMenu.SetActive(false);
                            RecordMenu.SetActive(true);
                        }
                        break;
                }
            }
        }
    }
}
