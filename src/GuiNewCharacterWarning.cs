/*
 * Shows a new-character marker while the "NewCharacterUnlocked" PlayerPrefs flag, which
 * CharacterUnlocker sets, reads true. Clicking the parent button hides the marker and writes the
 * flag back as false.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiNewCharacterWarning : MonoBehaviour
{
	Button button;
	Image image;

	void Start()
	{
		var value = PlayerPrefs.GetString("NewCharacterUnlocked", bool.FalseString);
		// When the key is missing, the default False string is used, so the marker stays hidden.
		var isNewCharacterUnlocked = bool.Parse(value);

		// initialize
		image = GetComponent<Image>();
		button = GetComponentInParent<Button>();
		gameObject.SetActive(false);

		if (isNewCharacterUnlocked)
		{
			gameObject.SetActive(true);
			button.onClick.AddListener(CharacterWatched);
		}
	}

	// Disable object, when new appearance was selected
	void CharacterWatched()
	{
		gameObject.SetActive(false);

		// drop unlocked flag
		PlayerPrefs.SetString("NewCharacterUnlocked", bool.FalseString);
	}
}
