// Stand-in for Google Play Games (GooglePlayGames, .BasicApi): plain sign-in that succeeds, and a leaderboard that
// keeps the reported scores in DATA/leaderboards.json and logs them, best first, when it is shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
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
		public bool authenticated { get; internal set; }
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

		/// <summary>
		/// Only returns Instance here; the plugin's Activate also sets Social.Active to this
		/// platform, so Social calls do not reach it in this stub.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		private static string File
		{
			get { return Path.Combine(Application.persistentDataPath, "leaderboards.json"); }
		}

		private static Dictionary<string, List<long>> Load()
		{
			return System.IO.File.Exists(File)
				? JsonConvert.DeserializeObject<Dictionary<string, List<long>>>(System.IO.File.ReadAllText(File))
				: new Dictionary<string, List<long>>();
		}

		public void Authenticate(ILocalUser localUser, Action<bool> callback)
		{
			user.authenticated = true;
			Debug.Log("play games: signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				callback(false);
				return;
			}
			var boards = Load();
			if (!boards.ContainsKey(board)) boards[board] = new List<long>();
			boards[board].Add(score);
			System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(boards));
			callback(true);
		}

		/// <summary>
		/// An empty body here; the plugin keeps this id as the board its leaderboard UI opens on
		/// when no id is given.
		/// </summary>
		public void SetDefaultLeaderboardForUI(string leaderboardId)
		{
		}

		public void ShowLeaderboardUI(string leaderboardId, Action<UIStatus> callback)
		{
			if (!user.authenticated)
			{
				callback(UIStatus.NotAuthorized);
				return;
			}
			List<long> scores;
			Load().TryGetValue(leaderboardId, out scores);
			Debug.Log("leaderboard " + leaderboardId + ": " + string.Join(", ", (scores ?? new List<long>()).OrderByDescending(s => s)));
			callback(UIStatus.Valid);
		}

		public void SignOut()
		{
			user.authenticated = false;
		}
	}
}
