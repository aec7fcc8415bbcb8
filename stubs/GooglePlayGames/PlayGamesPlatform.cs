// Stand-in for Google Play Games (GooglePlayGames, .BasicApi): no Play services here, so sign-in fails and nothing is reported.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum UIStatus
	{
		Valid = 1,
		NotAuthorized = -3
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated
		{
			get { return false; }
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;
		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return this.user; }
		}

		/// <summary>
		/// Sign-in always fails here.
		/// </summary>
		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(false);
		}

		public void SetDefaultLeaderboardForUI(string leaderboardId)
		{
		}

		public void ShowLeaderboardUI(string leaderboardId, Action<UIStatus> callback)
		{
			callback(UIStatus.NotAuthorized);
		}

		public void SignOut()
		{
		}
	}
}
