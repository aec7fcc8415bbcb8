/*
 * Completes when every KillableMobSpawnerObject under this task's GameObject has been killed, then
 * fires the inspector-wired AllSpawnersDestroyed event. Initialize collects the spawners, inactive
 * ones included, and subscribes to each one's Killed event. The handler unsubscribes from that
 * spawner and counts down while the task is Active.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Altevel
{
    public class DestroySpawnersTask : MissionTask
    {
        [Serializable]
        public class AllSpawnersDestroyedEvent : UnityEvent
        {
        }

        private int count;
        private float limit;

        public AllSpawnersDestroyedEvent AllSpawnersDestroyed;

        public override void Initialize()
        {
            base.Initialize();
            KillableMobSpawnerObject[] killableMobSpawners =
                GetComponentsInChildren<KillableMobSpawnerObject>(true);
            limit = count = killableMobSpawners.Length;
            foreach (var killableMobSpawner in killableMobSpawners)
            {
                killableMobSpawner.Killed += KilllableMobSpawnerObject_Killed;
            }
        }

        public override float GetProgress()
        {
            // With 4 spawners and 1 left this gives 1 - 0.25 = 0.75, shown as "3 / 4".
            return Mathf.Clamp01(1f - count/limit);
        }

        public override string GetFormattedProgress()
        {
            return string.Format("{0} / {1}", limit - count, limit);
        }

        private void KilllableMobSpawnerObject_Killed(IKillable sender, IDamageDealer args)
        {
            // Kills that arrive while the task is not Active are ignored and do not lower count.
            if (State != StateOfTask.Active)
            {
                return;
            }
            sender.Killed -= KilllableMobSpawnerObject_Killed;
            count--;
            OnProgressChanged();
            if (count == 0)
            {
                State = StateOfTask.Completed;

                // This is invoked after State is set, so StateChanged listeners run before the
                // UnityEvent listeners.
                AllSpawnersDestroyed.Invoke();
            }
        }

    }
}
