/*
 * A button that also recolors its Text label. Update polls IsInteractable and switches between
 * NormalColor and DisabledColor when it changes. The pointer handlers apply the highlighted,
 * pressed and normal colors only while the button is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/TextButton")]
[System.Serializable]
public class TextButton : Button
{
	public Text Text;

	/// <summary>
	/// This starts false, so Awake shows DisabledColor until the first Update finds the button
	/// interactable.
	/// </summary>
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
		if (Text == null)
		{
			return;
		}

		Text.color = isInteractable ? NormalColor : DisabledColor;
	}

	private void Update()
	{
		var curValue = IsInteractable();
		// Recoloring happens only on a change, so a hover or press color is not overwritten every
		// frame.
		if (isInteractable == curValue)
		{
			return;
		}
		isInteractable = curValue;

		OnInteractableChanged();
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		if (!isInteractable)
		{
			return;
		}
		if (Text != null)
		{
			Text.color = HighlightedColor;
		}
	}

	/// <summary>
	/// Leaving restores NormalColor, unless the button is not interactable.
	/// </summary>
	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		if (!isInteractable)
		{
			return;
		}
		if (Text != null)
		{
			Text.color = NormalColor;
		}
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		if (!isInteractable)
		{
			return;
		}
		if (Text != null)
		{
			Text.color = PressedColor;
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		if (!isInteractable)
		{
			return;
		}
		if (Text != null)
		{
			// Release shows HighlightedColor whether or not the pointer is still over the button.
			Text.color = HighlightedColor;
		}
	}
}
