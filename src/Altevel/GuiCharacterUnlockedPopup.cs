/*
 * Hides itself at start and reappears whenever the scene's CharacterUnlocker raises
 * CharacterUnlocked; the unlocked index is ignored.
 */
using UnityEngine;

namespace Altevel
{
	public class GuiCharacterUnlockedPopup : MonoBehaviour
	{
		CharacterUnlocker unlocker;

		void Start()
		{
			unlocker = FindObjectOfType<CharacterUnlocker>();
			unlocker.CharacterUnlocked.AddListener(OnCharacterUnlocked);
			gameObject.SetActive(false);
		}

		void OnCharacterUnlocked(int newOpenedIndex)
		{
			gameObject.SetActive(true);
		}
	}
}
