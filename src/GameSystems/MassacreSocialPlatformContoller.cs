/*
 * On start, tries once to authenticate with the social platform. If a session stat was handed
 * over, it then reports that session's play time as a score in milliseconds.
 */
namespace GameSystems
{
	using UnityEngine;
	using Altevel;

	public class MassacreSocialPlatformContoller : MonoBehaviour
	{
		protected virtual void Start()
		{
			Singleton<SocialPlatforms.SocialPlatformController>.Instance.OneTryAuthenticate();
			var sessionStat = LevelDataTransferer.GetValueByKey("SessionStat") as SessionStat;
			if (sessionStat != null)
			{
				// A PlayTime of 12.5 seconds is reported as 12500.
				Singleton<SocialPlatforms.SocialPlatformController>.Instance.ReportScore((long)(sessionStat.PlayTime * 1000f));
			}
		}
	}
}
