/*
 * Shows the localised name of the selected skin, using the enum name as the lookup key. It updates
 * when enabled and whenever SkinSelection raises SelectedChanged. It subscribes in Awake and
 * unsubscribes in OnDestroy, but only if the singleton still exists.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GuiSkinName : MonoBehaviour
	{
		private Text text;

		private void Awake()
		{
			text = GetComponent<Text>();
			Singleton<SkinSelection>.Instance.SelectedChanged += Instance_SelectedChanged;
		}

		private void OnDestroy()
		{
			if (Singleton<SkinSelection>.IsExist())
			{
				Singleton<SkinSelection>.Instance.SelectedChanged -= Instance_SelectedChanged;
			}
		}

		private void Instance_SelectedChanged(ESkinType skinType)
		{
			// Reads the singleton's current selection instead of the event argument.
			SetText(Singleton<SkinSelection>.Instance.SelectedSkin);
		}

		private void OnEnable()
		{
			SetText(Singleton<SkinSelection>.Instance.SelectedSkin);
		}

		private void SetText(ESkinType skinType)
		{
			text.text = LeanLocalization.GetTranslationText(skinType.ToString());
		}
	}
}
