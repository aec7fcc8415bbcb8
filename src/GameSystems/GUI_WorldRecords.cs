/*
 * Opens the social platform leaderboard when its button calls ShowLeaderBoard.
 */
using Altevel;
using SocialPlatforms;
using UnityEngine;

namespace GameSystems
{
    public class GUI_WorldRecords : MonoBehaviour
    {
        public void ShowLeaderBoard()
        {
            Singleton<SocialPlatformController>.Instance.ShowLeaderboard();
        }
    }
}
