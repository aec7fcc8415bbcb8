/*
 * Button hooks that load either the main menu or the battle zone for the current mission's
 * location, through AmSceneManager.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Altevel
{
	public class GUI_SceneManager : MonoBehaviour
	{
		public void LoadMainMenu()
		{
			AmSceneManager.LoadMainMenu();
		}

		public void LoadBattlezone()
		{
			AmSceneManager.LoadBattlezone(Singleton<MissionManager>.Instance.CurrentMissionInfo.LocationName);
		}
	}
}
