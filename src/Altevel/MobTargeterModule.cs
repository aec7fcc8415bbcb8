/*
 * On each enable, picks the nearest target for the mob. The player is the default, replaced by any
 * living protected object that is strictly closer in the xy plane. The chosen target's Collider2D
 * is cached for stop-distance and contact checks. TargetSwitched is raised through
 * OnTargetSwitched.
 */
using System;
using UnityEngine;

namespace Altevel
{
    public class MobTargeterModule : AutocacheBehaviour<MobComponent>
    {
        public MonoBehaviour Target;
        public Collider2D TargetCollider;

        public event Action<Collider2D> TargetSwitched;

        private void OnEnable()
        {
            SelectTaraget();
        }

        private void SelectTaraget()
        {
            Vector3 targetPos = Singleton<Player>.Instance.transform.position;
            Target = Singleton<Player>.Instance;

            Vector3 position = cachedComponent.Position;
            var shortestDistance = new Vector2(position.x - targetPos.x, position.y - targetPos.y).sqrMagnitude;

            foreach (var protectedObject in ProtectedObject.Objects)
            {
                if (!protectedObject.IsAlive)
                    continue;

                Vector3 targetPosition = protectedObject.transform.position;
                var sqrDist = new Vector2(position.x - targetPosition.x, position.y - targetPosition.y).sqrMagnitude;

                // Only strictly closer objects win, so on a tie the player or the earlier object
                // stays selected; squared distances avoid square roots.
                if (sqrDist >= shortestDistance)
                    continue;

                shortestDistance = sqrDist;
                Target = protectedObject;
            }
            TargetCollider = Target.GetComponent<Collider2D>();
        }

        protected virtual void OnTargetSwitched(Collider2D obj)
        {
            var handler = TargetSwitched;
            if (handler != null) handler(obj);
        }
    }
}
