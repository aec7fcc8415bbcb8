/*
 * Toggle that tints a separate Text by state: DisabledColor when not interactable, otherwise
 * ActiveColor when on and NormalColor when off. isInteractable follows IsInteractable through
 * Update, and ChangeColor repaints the state color after each value change. ColorTansition limits
 * the pointer effects: Higlight or All allows HighlightedColor on enter, Pressed or All allows
 * PressedColor on press, and on release None or Pressed restores the state color while any other
 * value paints HighlightedColor.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

namespace Altevel
{
    [Serializable]
    [AddComponentMenu("UI/TextToggle")]
    public class TextToggle : Toggle {
        public Text Text;

        private bool isInteractable;

        public TextColorTansition ColorTansition;

        public Color NormalColor = Color.black;
        public Color ActiveColor = Color.black;
        public Color HighlightedColor = Color.black;
        public Color DisabledColor = Color.black;
        public Color PressedColor = Color.black;

        protected override void Awake()
        {
            base.Awake();
            // Runs before the first Update, while isInteractable is still false, so this call
            // returns early; OnInteractableChanged paints DisabledColor, and the first Update
            // repaints once the toggle is interactable.
            ChangeColor(isOn);
            OnInteractableChanged();
            // Registered after the first paint; from then on each value change repaints
            // ActiveColor or NormalColor, but only while interactable.
            onValueChanged.AddListener(ChangeColor);
        }

        private void OnInteractableChanged()
        {
            if (Text == null)
                return;

            if (!isInteractable)
            {
                Text.color = DisabledColor;
            }
            else
            {
                Text.color = isOn ? ActiveColor : NormalColor;
            }
        }

        private void Update()
        {
            var currInteractable = IsInteractable();
            if (isInteractable != currInteractable)
            {
                isInteractable = currInteractable;
                OnInteractableChanged();
            }
        }

        private void ChangeColor(bool value)
        {
            if (!isInteractable) return;

            if (Text != null)
                Text.color = value ? ActiveColor : NormalColor;
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            if (!isInteractable)
                return;

            if (this.ColorTansition != TextColorTansition.Higlight && this.ColorTansition != TextColorTansition.All)
                return;

            if (Text != null)
                Text.color = HighlightedColor;
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            // Restores the state color whatever ColorTansition is; ChangeColor itself skips the
            // repaint when not interactable.
            ChangeColor(isOn);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (!isInteractable)
                return;

            if (this.ColorTansition != TextColorTansition.Pressed && this.ColorTansition != TextColorTansition.All)
                return;

            if (Text != null)
                Text.color = PressedColor;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (!isInteractable) return;

            if(this.ColorTansition == TextColorTansition.None || this.ColorTansition == TextColorTansition.Pressed)
            {
                ChangeColor(isOn);
                return;
            }

            // When this release completes a click, the Toggle then flips isOn and onValueChanged
            // runs ChangeColor, repainting the state color over this highlight.
            if (Text != null)
                Text.color = HighlightedColor;
        }
    }
}
