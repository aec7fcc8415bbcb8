/*
 * Watches 2D trigger contacts for two purposes. It flags when the mob touches its current target's
 * collider on the friendly layer, and it hands obstacle or friendly-layer contacts to an attached
 * AvoidBase. Movers and rotators read the IsAvoiding, IsStopped and IsFriendlyRiched flags, along
 * with Speed and Mob, to decide whether to move or turn. A target switch clears the reached flag.
 */
using UnityEngine;

namespace Altevel
{
    public class MobMovementModule : MonoBehaviour
    {
        /// <summary>
        /// Layer indices are resolved by name once, when the class is first initialised.
        /// </summary>
        public static int PlayerFrendlyId = LayerMask.NameToLayer("PlayerFriendly");
        public static int ObstaclesId = LayerMask.NameToLayer("Obstacles");
        public static int IgnorBulletObstId = LayerMask.NameToLayer("IgnorBulletObst");
        public float Speed = 1;
        public float LastAvoid = 0;
        public float AvoidDelay = 0.5f;

        [HideInInspector]
        public AvoidBase Avoid;
        [HideInInspector]
        public MobComponent Mob;
        public bool IsAvoiding;
        public bool IsStopped;

        public bool IsFriendlyRiched;

        private void Awake()
        {
            Avoid = GetComponent<AvoidBase>();
            Mob = GetComponentInParent<MobComponent>();
        }

        private void Start()
        {
            Mob.TargeterModule.TargetSwitched += MobTargeterModuleOnTargetSwitched;
            LastAvoid = Time.time;
        }

        private void MobTargeterModuleOnTargetSwitched(Collider2D collider2D)
        {
            IsFriendlyRiched = false;
        }

        public virtual void OnTriggerEnter2D(Collider2D collision)
        {
            CheckAvoidance(collision);
        }

        public virtual void OnTriggerStay2D(Collider2D collision)
        {
            CheckAvoidance(collision);
        }

        public void OnTriggerExit2D(Collider2D collision)
        {
            var collLayerId = collision.gameObject.layer;
            if (collLayerId == PlayerFrendlyId && Mob.TargeterModule.TargetCollider == collision)
            {
                IsFriendlyRiched = false;
            }
        }

        private void CheckAvoidance(Collider2D collision)
        {
            var collLayerId = collision.gameObject.layer;
            // Touching the current target takes priority: it only marks the target reached and
            // never starts an avoidance.
            if (collLayerId == PlayerFrendlyId && Mob.TargeterModule.TargetCollider == collision)
            {
                IsFriendlyRiched = true;
                return;
            }

            if (collLayerId != ObstaclesId && collLayerId != IgnorBulletObstId && collLayerId != PlayerFrendlyId)
                return;

            // Avoidance starts only when none is running, an AvoidBase exists and at least
            // AvoidDelay seconds have passed since LastAvoid; with defaults, nothing starts within
            // 0.5 s of Start.
            if (IsAvoiding || Avoid == null || Time.time - LastAvoid < AvoidDelay)
                return;

            IsAvoiding = true;
            Avoid.Avoid(Mob, collision);
        }
    }
}
