using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameSystems.GUI
{
    /// <summary>
    /// GUI информации о выбраной достижении.
    /// </summary>
    public class GUI_AchievementPopup : MonoBehaviour
    {
        /// <summary> GUI для названия. </summary>
        [SerializeField]
        private Text Title;
        /// <summary> GUI для иконки. </summary>
        [SerializeField]
        private Image Icon;
        /// <summary> GUI для описания. </summary>
        [SerializeField]
        private Text Description;

        /// <summary>
        /// Задать данные для GUI.
        /// </summary>
        /// <param name="gAch">Достижение.</param>
        public void SetData(global::GameSystems.GUI_Achievement gAch)
        {
            // All three fields come from the cell's current View, so the cell must have been
            // filled before it is clicked.
            this.Title.text = gAch.View.GetTitle();
            this.Icon.sprite = gAch.View.GetSprite();
            this.Description.text = gAch.View.GetDescription();
        }
    }
}
