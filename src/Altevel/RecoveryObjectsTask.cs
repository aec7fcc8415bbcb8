/*
 * Completes once every RecoverableObject in the scene has raised Recovered. Initialize subscribes
 * to each object's Recovered and RecoveryProgress events. Progress is computed from the objects'
 * current health, while the count of unrecovered objects decides completion.
 */
using System.Linq;
using UnityEngine;

namespace Altevel
{
    public class RecoveryObjectsTask : MissionTask
    {
        private int count;
        private int total;

        private RecoverableObject[] recoverableObjects;

        public override void Initialize()
        {
            base.Initialize();
            recoverableObjects = FindObjectsOfType<RecoverableObject>();
            count = recoverableObjects.Length;
            foreach (var recoverableObject in recoverableObjects)
            {
                recoverableObject.Recovered += RecoverableObject_Recovered;
                recoverableObject.RecoveryProgress += RecoverableObject_RecoveryProgress;
            }
        }

        private void RecoverableObject_RecoveryProgress(RecoverableObject recoverableObject, float healthNormalized)
        {
            OnProgressChanged();
        }

        public override float GetProgress()
        {
            // This is the mean of normalized health: objects at 0.5 and 1.0 give 0.75, shown as
            // "75 / 100".
            return recoverableObjects.Sum(x => x.HealthNormalized)/recoverableObjects.Length;
        }

        public override string GetFormattedProgress()
        {
            int progress = (int) (GetProgress()*100f);
            return string.Format("{0} / 100", progress);
        }

        private void RecoverableObject_Recovered(RecoverableObject recoverableObject)
        {
            // Unsubscribing stops a second Recovered from the same object from lowering count
            // again.
            recoverableObject.Recovered -= RecoverableObject_Recovered;
            count--;
            if (count == 0)
            {
                State = StateOfTask.Completed;
            }
        }
    }
}
