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
	/// True while the loaded scene is a location's battle zone.
	/// </summary>
	public static bool IsBattlezone
	{
		get { return SceneManager.GetActiveScene().name.EndsWith(AmSceneManager.BattlezoneSuffix); }
	}
}
