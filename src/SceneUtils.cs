using Altevel;
using UnityEngine.SceneManagement;

/// <summary>
/// The scene names that the statistics and achievements look at.
/// </summary>
public static class SceneUtils
{
	/// <summary>
	/// The battle zone of the current mission's location.
	/// </summary>
	public static string Battlezone
	{
		get { return Singleton<MissionManager>.Instance.CurrentMissionInfo.LocationName + AmSceneManager.BattlezoneSuffix; }
	}

	/// <summary>
	/// The scene of the run's result in the older version; here the result is a window of the battle
	/// zone (GUI_GameOver), so no scene has this name.
	/// </summary>
	public const string GameOverScene = "GameOver";

	/// <summary>
	/// True while the loaded scene is a location's battle zone.
	/// </summary>
	public static bool IsBattlezone
	{
		get { return SceneManager.GetActiveScene().name.EndsWith(AmSceneManager.BattlezoneSuffix); }
	}
}
