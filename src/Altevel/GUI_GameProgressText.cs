/*
 * On each enable, writes PreText followed by game progress as a rounded percent; for example,
 * progress 0.456 shows as "PreText 46%".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
	public class GUI_GameProgressText : MonoBehaviour
	{
		public string PreText;
		Text text;

		void OnEnable()
		{
			text = GetComponent<Text>();
			var progress = Singleton<AchievementManager>.Instance.GameProgress;
			var value = Mathf.RoundToInt(progress * 100);
			text.text = String.Format(PreText + " {0}%", value);
		}
	}
}
