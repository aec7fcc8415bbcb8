/*
 * Holds the database file names, Animator parameter hashes computed once at class load, and lazily
 * looked-up layer indices.
 */
using UnityEngine;

public static class Globals
{
	public const string LOCAL_DB_NAME = "local_01.db";
	public const string CONST_DB_NAME = "const.db";

	public static int WEAPON_ANIMATION_HASH = Animator.StringToHash("WeaponID");
	public static int MOB_ID_ANIMATION_HASH = Animator.StringToHash("MobID");
	public static int ANIMATION_IS_FADING_HASH = Animator.StringToHash("IsFading");

	private static int playerLayer = -1;
	public static int PlayerLayer
	{
		get
		{
			// -1 means not looked up yet. NameToLayer also returns -1 for an unknown name, so the
			// lookup then repeats on every access.
			if (playerLayer == -1)
			{
				playerLayer = LayerMask.NameToLayer("Players");
			}

			return playerLayer;
		}
	}

	private static int mobsLayer = -1;
	public static int MobsLayer
	{
		get
		{
			if (mobsLayer == -1)
			{
				mobsLayer = LayerMask.NameToLayer("Mobs");
			}
			
			return mobsLayer;
		}
	}

	private static int battlezoneIndex = -1;
	public static bool IsBattlezoneScene
	{
		get
		{
			// Stores the level index the first time this is read inside the SceneUtils.Battlezone
			// scene; until then the result is false.
			if (battlezoneIndex == -1 && Application.loadedLevelName == SceneUtils.Battlezone)
			{
				battlezoneIndex = Application.loadedLevel;
			}
			return (battlezoneIndex == Application.loadedLevel);
		}
	}
}
