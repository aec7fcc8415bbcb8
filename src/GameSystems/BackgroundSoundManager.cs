/*
 * Switches between the in-game and menu audio sources each time a scene loads, based on the loaded
 * level index.
 */
namespace GameSystems
{
	using UnityEngine;

	[RequireComponent(typeof(AudioSource))]
	public class BackgroundSoundManager : MonoBehaviour
	{
		public AudioSource IngameAudio;
		public AudioSource MenuAudio;

		public void OnLevelWasLoaded(int level)
		{
			// Level 0 matches neither branch, so both sources keep whatever enabled state they
			// already had.
			if (level == 3)
			{
				this.IngameAudio.enabled = true;
				this.MenuAudio.enabled = false;
			}
			else if (level != 0)
			{
				this.IngameAudio.enabled = false;
				this.MenuAudio.enabled = true;
			}
		}
	}
}
