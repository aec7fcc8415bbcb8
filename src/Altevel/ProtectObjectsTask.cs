/*
 * Adds objects to guard on top of the survival timer. The task still completes when
 * StayAliveTask's time runs out, but it fails as soon as any ProtectedObject in the scene is
 * killed while the task is Active.
 */
namespace Altevel
{
    public class ProtectObjectsTask : StayAliveTask
    {
        private ProtectedObject[] protectedObjects;

        public override void Initialize()
        {
            base.Initialize();
            protectedObjects = FindObjectsOfType<ProtectedObject>();
            foreach (var protectedObject in protectedObjects)
            {
                protectedObject.Killed += ProtectedObject_Killed;
            }
        }

        private void ProtectedObject_Killed(IKillable sender, IDamageDealer args)
        {
            if (State != StateOfTask.Active)
            {
                return;
            }
            State = StateOfTask.Failed;
        }
    }
}
