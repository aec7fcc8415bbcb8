/*
 * Wraps Google Play Games leaderboard access in a singleton that authenticates, reports scores and
 * shows the leaderboard UI, retrying each step up to MaxTryCount times. Authentication, reporting
 * and showing all share a single tryCount. When the user is not signed in, reporting or showing
 * stores itself in nextAction and starts authentication. A successful sign-in then runs the stored
 * action with a fresh count.
 */
using UnityEngine;
using Altevel;
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


namespace SocialPlatforms
{
	[SingletonPrefab("[Resource]SocialPlatformController")]
	public class SocialPlatformController : Singleton<SocialPlatformController>
	{
		private enum NextAction
		{
			None,
			ReportScore,
			ShowLeaderboard
		}
		
		private ISocialPlatform platform;
		private long lastScore = 0;
		private string lastLeaderboardId;
		/// <summary>
		/// Records which request to resume once authentication succeeds; cleared when that request
		/// runs or its callback returns.
		/// </summary>
		private NextAction nextAction = NextAction.None;

		/// <summary>
		/// Target of ReportScore(long) and ShowLeaderboard, and the fallback for a null or empty
		/// id.
		/// </summary>
		public string LeaderboardID = "YOUR_LEADERBOARD_ID";
		
		public int MaxTryCount = 2;
		/// <summary>
		/// Shared by authentication and the pending action, so failed sign-ins use up the budget of
		/// the request that caused them.
		/// </summary>
		private int tryCount = 2;

		private void Initialize()
		{
			// Select the Google Play Games platform as our social platform implementation
		    platform = GooglePlayGames.PlayGamesPlatform.Instance;
		    GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
		    GooglePlayGames.PlayGamesPlatform.Activate();
		}
		
		private void ShowLeaderboardImplementation()
		{
    		GooglePlayGames.PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI(LeaderboardID);
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID, ShowLeaderBoardResult);
		}
		
		/// <summary>
		/// Valid does nothing; NotAuthorized signs in again and resumes; any other status retries
		/// the UI against the shared count.
		/// </summary>
		private void ShowLeaderBoardResult(UIStatus status)
		{
		    nextAction = NextAction.None;
		    
			if (status != UIStatus.Valid)
			{
                if (status == UIStatus.NotAuthorized)
				{
                    nextAction = NextAction.ShowLeaderboard;
				
                    TryAuthenticate();
                    return;
                }

				TryShowLeaderboard();
			}
		}
		
		public void SignOut()
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		}
		
		public bool IsAuthenticated
		{
			get
			{
				return platform.localUser.authenticated;
			}
		}
		
		protected override void Awake()
		{
			base.Awake();
			
			Initialize();
		}

		/// <summary>
		/// With MaxTryCount 2, tryCount becomes 1, so the single attempt raises it to 2 and a
		/// failed callback cannot retry.
		/// </summary>
		public void OneTryAuthenticate()
		{
			if(IsAuthenticated)
			{
				return;
			}

			tryCount = MaxTryCount - 1;

			TryAuthenticate();
		}

		/// <summary>
		/// SocialPlatform API에 사용자 인증을 시도합니다.
		/// </summary>
		public void Authenticate()
		{
		    tryCount = 0;
            TryAuthenticate();
		}

		/// <summary>
		/// Each call spends one try, so with MaxTryCount 2 at most two sign-in requests are made
		/// before giving up silently.
		/// </summary>
		private void TryAuthenticate()
		{
		    if (tryCount >= MaxTryCount)
		    {
		        return;
		    }
		    
		    tryCount++;
            platform.Authenticate(platform.localUser, AuthenticateResult);
		}

		private void AuthenticateResult(bool value)
		{
			// Checks the platform's local user rather than the callback flag.
			if (IsAuthenticated == false)
			{
			    TryAuthenticate();
                return;
			}

			CheckNextAction();
		}
		
		private void CheckNextAction()
		{
		    switch (nextAction)
		    {
		        case NextAction.ReportScore:
		            // Resetting here gives the resumed request a full budget after sign-in used
		            // some of it.
		            tryCount = 0;
                    nextAction = NextAction.None;
                    
		            TryReportScore(lastScore);
		            break;
		            
	            case NextAction.ShowLeaderboard:
	                tryCount = 0;
	                nextAction = NextAction.None;
	                
	                ShowLeaderboard();
	                break;
		    }
		}

		public void ReportScore(TimeSpan time)
		{
			// Fractional seconds are dropped, e.g. 90.7 seconds reports 90.
			ReportScore((long)time.TotalSeconds);
		}
		
		public void ReportScore(long value)
		{
		    lastScore = value;
		    lastLeaderboardId = LeaderboardID;

		    tryCount = 0;
		    TryReportScore(value);
		}
		
		private void TryReportScore(long value)
		{
		    if (tryCount >= MaxTryCount)
		    {
		        return;
		    }

            if(IsAuthenticated == false)
            {
                nextAction = NextAction.ReportScore;

                TryAuthenticate();
                return;
            }
		    
		    tryCount++;
		    
            platform.ReportScore(value, lastLeaderboardId, ReportScoreResult);
		}
		
		/// <summary>
		/// 점수를 SocialPlatform에 리포트합니다.
		/// </summary>
		/// <param name="value">점수</param>
		/// <param name="leaderboardId">리더보드 ID</param>
		public void ReportScore(long value, string leaderboardId)
		{
		    // Unlike ReportScore(long), this overload does nothing when signed out instead of
		    // prompting sign-in.
		    if (IsAuthenticated == false)
			{
                return;
			}

			lastScore = value;
			lastLeaderboardId = string.IsNullOrEmpty(leaderboardId) ? LeaderboardID : leaderboardId;

			tryCount = 0;
			TryReportScore(value);
		}

		private void ReportScoreResult(bool success)
		{
		    nextAction = NextAction.None;
		    
            if(success == false)
            {
                // Resends the stored score; TryReportScore stops once tryCount reaches
                // MaxTryCount.
                TryReportScore(lastScore);
            }
		}

        public void ShowLeaderboard()
        {
            tryCount = 0;
            TryShowLeaderboard();
        }
        
		private void TryShowLeaderboard()
		{
            if (tryCount >= MaxTryCount)
		    {
		        return;
		    }

		    // Authentication attempts increment tryCount here too, so a sign-in failure counts
		    // against showing.
		    if (IsAuthenticated == false)
			{
		        nextAction = NextAction.ShowLeaderboard;
			
				TryAuthenticate();
                return;
			}

            tryCount++;
			ShowLeaderboardImplementation();
		}
	}
}
