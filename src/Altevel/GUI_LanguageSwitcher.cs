/*
 * A button that cycles the localization culture through the Languages list and shows the chosen
 * entry's normal and pressed sprites. Start applies the current culture. Each click finds the
 * current culture's entry and moves to the next one, wrapping to the first. UpdateUi falls back to
 * the first entry for an unlisted language, then sets the culture and saves settings.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	[RequireComponent(typeof(Button))]
	[RequireComponent(typeof(Image))]
	public class GUI_LanguageSwitcher : MonoBehaviour
	{
		public List<LanguagePair> Languages = new List<LanguagePair>();

		Button button;

		void Awake()
		{
			button = GetComponent<Button>();

			button.onClick.AddListener(OnButtonClick);
		}

		protected virtual void Start()
		{
			UpdateUi(Lean.LocalizationInfo.CurrentCulture);
		}

		void OnButtonClick()
		{
			var langPair = Languages.FirstOrDefault(i => i.Language == Lean.LocalizationInfo.CurrentCulture);
			var nextIndex = 0;
			// If the current culture is not listed, nextIndex stays 0 and the first language is
			// picked. With three entries, a click on the third gives index 3, which the check
			// below wraps to 0.
			if (langPair != null)
			{
				for (int i = 0; i < Languages.Count; i++)
				{
					if (langPair == Languages[i])
					{
						nextIndex = i + 1;
						break;
					}
				}
			}

			if (nextIndex >= Languages.Count)
			{
				nextIndex = 0;
			}

			UpdateUi(Languages[nextIndex].Language);
		}

		void UpdateUi(string language)
		{
			var langPair = Languages.FirstOrDefault(i => i.Language == language);
			if (langPair == null)
				langPair = Languages[0];

			var spriteState = new SpriteState();
			spriteState.pressedSprite = langPair.Pressed;

			button.spriteState = spriteState;
			Image image = (Image)button.targetGraphic;
			image.sprite = langPair.Normal;

			Lean.LocalizationInfo.CurrentCulture = langPair.Language;
			Singleton<AmSettings>.Instance.Save();
		}

		[Serializable]
		public class LanguagePair
		{
			public string Language;
			public Sprite Normal;
			public Sprite Pressed;
		}
	}
}
