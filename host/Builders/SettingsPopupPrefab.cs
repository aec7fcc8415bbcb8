/*
 * Builds the settings popup: four toggles, each bound to its own setting component, then the same
 * Animator and ToggleStateAnimator added to every toggle, a language switcher with two languages
 * and their sprites, and a Close button wired through an OnClick entry to the popup's
 * GuiWindowManager.
 */
using System.Collections.Generic;
using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>"[Popup]Settings": the four setting toggles, the language button and Close.</summary>
    public static class SettingsPopupPrefab
    {
        public static Object Build()
        {
            var root = Ui.Prefab("[Popup]Settings");
            root.AddComponent<SettingsPopup>();
            var windows = root.AddComponent<GuiWindowManager>();
            var t = root.transform;
            Ui.Toggle("Sound", t).gameObject.AddComponent<GUI_SoundToggle>();
            Ui.Toggle("Vibration", t).gameObject.AddComponent<GUI_VibroToggle>();
            Ui.Toggle("Autoaim", t).gameObject.AddComponent<GuiAutoaimToggle>();
            Ui.Toggle("Blood", t).gameObject.AddComponent<GuiBloodToggle>();
            // This runs after all four toggles exist, and true includes inactive children, so each
            // toggle gets both animation parts.
            foreach (var toggle in root.GetComponentsInChildren<UnityEngine.UI.Toggle>(true))
            {
                toggle.gameObject.AddComponent<Animator>();
                toggle.gameObject.AddComponent<ToggleStateAnimator>();
            }
            var language = Ui.Button("Language", t).gameObject.AddComponent<GUI_LanguageSwitcher>();
            language.Languages = new List<GUI_LanguageSwitcher.LanguagePair>();
            // Each language loads two sprites by name, such as "Russian" and "RussianPressed".
            foreach (var code in new[] { "English", "Russian" })
            {
                language.Languages.Add(new GUI_LanguageSwitcher.LanguagePair
                {
                    Language = code, Normal = Resources.Load<Sprite>(code), Pressed = Resources.Load<Sprite>(code + "Pressed"),
                });
            }
            // Close is an OnClick entry that calls Hide on the popup's own GuiWindowManager.
            OnClick.Add(Ui.Button("Close", t), windows, "Hide");
            return root;
        }
    }
}
