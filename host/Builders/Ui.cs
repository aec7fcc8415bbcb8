using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small makers of the UI objects that the scene and prefab builders put together.</summary>
    public static class Ui
    {
        public static GameObject Object(string name, Transform parent)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            return go;
        }

        /// <summary>A root that stays inactive while it is built, as a prefab does.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>An Image with a Button on it; the caller adds the code's own button component after.</summary>
        public static Button Button(string name, Transform parent)
        {
            var go = Object(name, parent);
            var image = go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            button.targetGraphic = image;
            return button;
        }

        public static Toggle Toggle(string name, Transform parent)
        {
            var go = Object(name, parent);
            var image = go.AddComponent<Image>();
            var toggle = go.AddComponent<Toggle>();
            toggle.targetGraphic = image;
            return toggle;
        }

        public static Text Text(string name, Transform parent, string text)
        {
            var label = Object(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }
    }
}
