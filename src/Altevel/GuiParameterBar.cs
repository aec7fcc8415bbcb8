/*
 * Drives a filled Image as a stat bar. A value is mapped onto the fill range that runs from the
 * image's starting fill amount up to 1, and the rect is shifted so the bar's edge moves with it.
 * Init runs once and records that starting fill, the anchored start position and the subclass's
 * maximum. SetValue applies a value at once, while SetValueAnimated first stops any running
 * animation and then steps the bar over 0.25 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public abstract class GuiParameterBar : MonoBehaviour
	{
		private const float animationTime = 0.25f;
		/// <summary>
		/// The fill amount the image had at Init; it is the lowest fill any value can map to.
		/// </summary>
		private float minSlider;
		//Main image
		private Image image;
		private Vector2 startPosition;
		private float maxValue;
		private bool isInit;

		protected abstract float GetMaxValue();

		protected virtual void Awake()
		{
			Init();
		}

		private void Init()
		{
			if (isInit)
			{
				return;
			}

			image = GetComponent<Image>();

			minSlider = image.fillAmount;
			startPosition = image.rectTransform.anchoredPosition;

			// The maximum is read only once, so later changes to it are not picked up.
			maxValue = GetMaxValue();

			isInit = true;
		}

		protected void SetValueAnimated(float value)
		{
			StopAllCoroutines();
			StartCoroutine(SetValueCoroutine(value));
		}

		private IEnumerator SetValueCoroutine(float targetValue)
		{
			float value = image.fillAmount;
			//This variable is normalized
			targetValue = Mathf.Clamp01(targetValue / maxValue);
			// For example, with maxValue 10 and minSlider 0.2, a value of 5 normalises to 0.5 and
			// maps to 0.5 × 0.8 + 0.2 = 0.6.
			targetValue = targetValue * (1 - minSlider) + minSlider;

			//Units on amount per second.
			float animSpeed = (targetValue - value) / animationTime;

			//Times per second
			const float frequency = 48f;
			const float dt = 1f / frequency;
			var wait = new WaitForSeconds(dt);

			// Twelve steps of 1/48 s add up to animationTime, 0.25 s.
			for (int i = 0; i < 12; i++)
			{
				value += animSpeed * dt;
				SetFillAmount(value);
				yield return wait;
			}
			// Snaps to the exact target so that rounding error from the steps does not remain.
			SetFillAmount(targetValue);
		}

		public void SetValue(float value)
		{
			// Allows SetValue to be called before Awake has run.
			if (image == null)
			{
				Init();
			}

			value = Mathf.Clamp01(value / maxValue);
			value = value * (1 - minSlider) + minSlider;

			SetFillAmount(value);
		}

		private void SetFillAmount(float value)
		{
			image.fillAmount = value;
			// This is negative when the fill is above the minimum. With width 100, minSlider 0.2
			// and fill 0.6, the left inset becomes startPosition.x + 40. Fill methods other than
			// horizontal and vertical only set fillAmount.
			float sliderSize = minSlider - value;

			if (image.fillMethod == Image.FillMethod.Horizontal)
			{
				float width = image.rectTransform.sizeDelta.x;
				float additionalSize = sliderSize * width;

				float sliderMarginLeft = startPosition.x - additionalSize;

				image.rectTransform.SetInsetAndSizeFromParentEdge(
					RectTransform.Edge.Left, sliderMarginLeft, width);
			}
			else if (image.fillMethod == Image.FillMethod.Vertical)
			{
				float height = image.rectTransform.sizeDelta.y;
				float additionalSize = sliderSize * height;

				float sliderMarginBottom = startPosition.y - additionalSize;

				image.rectTransform.SetInsetAndSizeFromParentEdge(
					RectTransform.Edge.Bottom, sliderMarginBottom, height);
			}
		}
	}
}
