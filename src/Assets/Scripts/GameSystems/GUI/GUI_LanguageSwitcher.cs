using System.Linq;
using GameSystems;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameSystems.GUI
{
    /// <summary>
    /// Переключатель языков для GUI.
    /// Должен быть привязан к ToggleGroup,
    /// Переключатели привязаны к событию и к нему подключен GUI_LanguageSwitcher.ChangeValue.
    /// </summary>
    public class GUI_LanguageSwitcher : MonoBehaviour
    {
        /// <summary>
        /// Группа для переключателей.
        /// </summary>
        public ToggleGroup Group;

        /// <summary>
        /// Вызывается перед первым Update.
        /// </summary>
        protected virtual void Start()
        {
            // Falls back to a ToggleGroup on the same object when none is assigned.
            if (this.Group == null)
            {
                this.Group = GetComponent<ToggleGroup>();
            }

            // Each toggle's name must equal a culture code. First throws if none matches the
            // current culture.
            var togles = Group.GetComponentsInChildren<Toggle>();
            foreach (var toggle in togles)
            {
                toggle.onValueChanged.AddListener(ChangeValue);
            }

            // задать кнопку, соответствующую текущему языку.
            Toggle toggleLanguage = togles.First( t => t.name == LocalizationInfo.CurrentCulture);
            // Turning the matching toggle on raises onValueChanged, which sets the same culture
            // again.
            toggleLanguage.isOn = true;
        }

        /// <summary>
        /// Дейсвия при нажатии на переключатель.
        /// </summary>
        /// <param name="value">true - включили переключатель, false - выключили.</param>
        private void ChangeValue(bool value)
        {
            // Fires for both on and off changes. The culture is taken from whichever toggle is
            // active in the group, not from the value flag.
            LocalizationInfo.CurrentCulture = this.Group.ActiveToggles().First().name;
        }
    }
}
