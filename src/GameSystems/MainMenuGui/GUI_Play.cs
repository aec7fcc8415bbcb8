/*
 * Menu button handlers: one loads the loading scene, the other quits the application.
 */
using UnityEngine;

namespace GameSystems.MainMenuGui
{
    public class GUI_Play : MonoBehaviour
    {
        public void PlayButton()
        {
            Application.LoadLevel(SceneUtils.LoadingScene);
        }

        public void Exit()
        {
            Application.Quit();
        }
    }
}
