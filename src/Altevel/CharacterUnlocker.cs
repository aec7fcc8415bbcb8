/*
 * Converts overall game progress into the index of the highest unlocked character, and raises
 * CharacterUnlocked when that index changes. Start works out the percent-per-character step and
 * the index at scene start, then subscribes to achievement unlocks. Each unlock calls TryUnlock,
 * which recomputes the index the same way. On a change, it stores a PlayerPrefs flag and invokes
 * the event. OnDestroy unsubscribes only if the manager still exists.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace Altevel
{
	public class CharacterUnlocker : MonoBehaviour
	{
		public int ProgressableCharactersCount;
		public UnityEventInt CharacterUnlocked;

		int prevOpenedCharIndex;
		float step;

		void Start()
		{
			// Percent of progress per character; for example, 4 progressable characters give a
			// step of 25.
			step = 100f / ProgressableCharactersCount;
			Singleton<AchievementManager>.Instance.AchievementUnlocked += Instance_AchievementUnlocked;

			// GameProgress is treated as a fraction and scaled to percent. For example, progress
			// 0.3 with step 25 gives floor(30 / 25) = 1, and the check below raises it to 2. Zero
			// progress stays 0.
			prevOpenedCharIndex = (int)Math.Floor(Singleton<AchievementManager>.Instance.GameProgress * 100 / step);

			if (Singleton<AchievementManager>.Instance.GameProgress > 0)
			{
				prevOpenedCharIndex += 1;
			}
		}

		public void TryUnlock()
		{
			var openedIndex = (int)Math.Floor(Singleton<AchievementManager>.Instance.GameProgress * 100 / step);

			if (Singleton<AchievementManager>.Instance.GameProgress > 0)
			{
				openedIndex += 1;
			}

			// Only a changed index fires the event, so an achievement that leaves the index the
			// same does nothing.
			if (openedIndex != prevOpenedCharIndex)
			{
				prevOpenedCharIndex = openedIndex;

				SaveFlagUnlocked();

				CharacterUnlocked.Invoke(openedIndex);
			}
		}

		void OnDestroy()
		{
			if (Singleton<AchievementManager>.IsExist())
			{
				Singleton<AchievementManager>.Instance.AchievementUnlocked -= Instance_AchievementUnlocked;
			}
		}

		void Instance_AchievementUnlocked(IAchievement obj)
		{
			TryUnlock();
		}

		void SaveFlagUnlocked()
		{
			// сохраняем флаг о том, что получили персонаж
			PlayerPrefs.SetString("NewCharacterUnlocked", bool.TrueString);
		}
	}

	[Serializable]
	public class UnityEventInt : UnityEvent<int>
	{ }
}
