/*
 * Holds the scene references for one achievement button: its view data, icon, progress fill and
 * click target.
 */
using GameSystems.Achievements;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class GUI_Achievement : MonoBehaviour
    {
        public AchievUberView View;
        public Image Image;
        public Image ProgressImage;
        public Button Button;
    }
}
