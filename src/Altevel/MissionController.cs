using System.Linq;
using Altevel.AlienMassacreStore;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    /// <summary>
    /// Runs the mission of its scene: starts the scene's tasks and shows the main task's progress.
    /// When every main task is completed it pays the reward, records the result (one more point for
    /// each additional task done) and shows the win popup; a failed task or the player's death shows
    /// the lose popup. Either way each task ends and play stops.
    /// </summary>
    public class MissionController : MonoBehaviour
    {
        public Text ProgressText;

        private MissionTask[] tasks;
        private bool isEnded;

        private void Start()
        {
            tasks = FindObjectsOfType<MissionTask>();
            foreach (var task in tasks)
            {
                task.StateChanged += Task_StateChanged;
                task.ProgressChanged += Task_ProgressChanged;
                task.Initialize();
            }
            Singleton<Player>.Instance.Died += (sender, killer) => End(false);
            Task_ProgressChanged(null, 0);
        }

        private void Task_ProgressChanged(MissionTask task, float progress)
        {
            ProgressText.text = tasks.First(t => !t.IsAdditional).GetFormattedProgress();
        }

        private void Task_StateChanged(MissionTask task, StateOfTask state)
        {
            if (state == StateOfTask.Failed)
            {
                End(false);
            }
            else if (tasks.Where(t => !t.IsAdditional).All(t => t.State == StateOfTask.Completed))
            {
                End(true);
            }
        }

        private void End(bool isWon)
        {
            if (isEnded)
                return;

            isEnded = true;
            Singleton<TimeManager>.Instance.SetPause();
            foreach (var task in tasks)
            {
                task.MissionEnd();
            }

            if (!isWon)
            {
                Singleton<MissionLosePopup>.Instance.Show();
                return;
            }

            var manager = Singleton<MissionManager>.Instance;
            var info = manager.CurrentMissionInfo;
            Singleton<Store>.Instance.AddCurrency(info.TypeOfCurrency, info.GetRewardCount(), true);
            Singleton<MissionWinPopup>.Instance.Show(info);
            manager.SetMissionProgress(info, 1 + tasks.Count(t => t.IsAdditional && t.State == StateOfTask.Completed));
        }
    }
}
