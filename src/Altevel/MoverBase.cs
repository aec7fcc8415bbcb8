/*
 * Base for components that push the mob forward each frame. Update checks the stop conditions, and
 * UpdatePosition advances the mob along its rotatable graphics' up axis, which the rotators set.
 * Subclasses supply only MoveSpeedFunction, which turns the movement module's Speed into the
 * current speed.
 */
using UnityEngine;

namespace Altevel
{
    public abstract class MoverBase : MonoBehaviour
    {
        private MobMovementModule movementModule;

        protected virtual void Awake()
        {
            // Looked up in parents; subclasses that override Awake must call the base so this is
            // set before Update.
            movementModule = GetComponentInParent<MobMovementModule>();
        }

        private void UpdatePosition()
        {
            var speed = MoveSpeedFunction(movementModule.Speed) * MobComponent.GlobalSpeedModifier;
            var deltaTime = Time.deltaTime;

            var mob = movementModule.Mob;
            var mobPos = mob.Position;
            var mobRot = mob.GraphicsModule.RotatableGraphics.rotation;
            var moveVelocity = QuaternionExt.Quaternion2DGetUp(ref mobRot);
            mobPos.x += speed * moveVelocity.x * deltaTime;
            mobPos.y += speed * moveVelocity.y * deltaTime;

            mob.Position = mobPos;
        }

        protected virtual void Update()
        {
            var mob = movementModule.Mob;

            // Stop distance is the mob collider's radius, squared to compare with the squared
            // distance: radius 0.5 stops the mob within 0.5 units of the target.
            var sqrStopDistance = mob.MobCollider.radius;
            sqrStopDistance *= sqrStopDistance;

            var target = mob.TargeterModule.Target;
            var targetPos = target.transform.position;
            var mobPos = mob.Position;

            var distanceX = targetPos.x - mobPos.x;
            var distanceY = targetPos.y - mobPos.y;
            var sqrDist = distanceX * distanceX + distanceY * distanceY;

            if (sqrDist < sqrStopDistance || movementModule.IsFriendlyRiched || movementModule.IsAvoiding
                || movementModule.IsStopped || !mob.LifeModule.IsAlive)
            {
                return;
            }

            UpdatePosition();
        }

        public abstract float MoveSpeedFunction(float speed);
    }
}
