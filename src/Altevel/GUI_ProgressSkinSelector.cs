/*
 * Unlocks a skin once game progress, rounded to a whole percent, reaches UnlockProgress. For
 * example, progress 0.497 rounds to 50 and unlocks a skin set to 50.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Altevel
{
	public class GUI_ProgressSkinSelector : GuiSkinSelector
	{
		[Range(0, 100)]
		public float UnlockProgress;

		public override bool IsUnlocked()
		{
			var progress = Singleton<AchievementManager>.Instance.GameProgress;
			var value = Mathf.RoundToInt(progress * 100);
			return value >= UnlockProgress;
		}
	}
}
