/*
 * Button that also tints a separate Text to match its state. Update polls IsInteractable into
 * isInteractable and repaints NormalColor or DisabledColor whenever it changes; the pointer
 * handlers run the Button's own logic first, then, while interactable, paint HighlightedColor on
 * enter and release, PressedColor on press and NormalColor on exit. Because the flag starts false,
 * Awake paints DisabledColor and the first Update repaints NormalColor if the button is
 * interactable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Altevel
{
    [Serializable]
    [AddComponentMenu("UI/TextButton")]
    public class TextButton : Button {
    	public Text Text;
    	
        private bool isInteractable;
    	
    	public Color NormalColor = Color.black;
    	public Color HighlightedColor = Color.black;
    	public Color DisabledColor = Color.black;
    	public Color PressedColor = Color.black;

    	protected override void Awake()
    	{
    		base.Awake();
    		OnInteractableChanged();
    	}
    	
    	private void OnInteractableChanged()
    	{
            if (this.Text == null)
                return;

            this.Text.color = this.isInteractable ? this.NormalColor : this.DisabledColor;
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
    	
    	public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            // Uses the flag from the last Update, which can trail IsInteractable by up to one
            // frame.
            if (!isInteractable) return;
    		if (Text != null)
    			Text.color = HighlightedColor;
        }
    	
    	public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            if (!isInteractable) return;
    		if (Text != null)
    			Text.color = NormalColor;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (!isInteractable) return;
    		
    		if (Text != null)
    			Text.color = PressedColor;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (!isInteractable) return;

            if (Text != null)
                Text.color = HighlightedColor;
        }
    }
}
