/*
 * Wander-and-charge behaviour, run as one coroutine while enabled. The mob picks random field
 * points within WanderRadius, turns and drives toward each, and pauses WanderStayTime on arrival.
 * When the target is within AggroDistance, both are alive and CalmTime has passed, it turns toward
 * the target for PrepareTime. It then charges with growing Speed and RotSpeed until the damage
 * module reports a hit or either one dies. Avoidance pauses both phases.
 */
using System.Collections;
using UnityEngine;

namespace Altevel
{
    public class RushMovement : MonoBehaviour
    {
        public MobMovementModule MovementModule;
        public float WanderStayTime = 3f;
        public float WanderRadius = 3f;
        public float AggroDistance = 5f;
        public float Speed = 1f;
        public float Acceleration = 1f;
        public float RotSpeed = 1f;
        public float PrepareTime = 2f;
        public float CalmTime = 7f;
        /// <summary>
        /// Speeds saved at the start of an attack and restored after it.
        /// </summary>
        private float baseSpeed = 1f;
        private float baseRotSpeed = 1f;
        /// <summary>
        /// Time the last attack ended; the initial 1 with CalmTime 7 allows the first attack only
        /// after 8 seconds of game time.
        /// </summary>
        private float startCalm = 1f;
        private Vector2 point;
        private bool isDamageDone;

        void Awake()
        {
            MovementModule = GetComponent<MobMovementModule>();
            // Set by any damage the mob deals; Attack's charge loop ends on it and clears it
            // afterwards.
            MovementModule.Mob.DamageModule.DamageDone += (sender, args0, args1) =>
            {
                isDamageDone = true;
            };
        }

        void OnEnable()
        {
            // Restarted on each enable, so a pooled mob resumes with a fresh wander point.
            StartCoroutine(MovementCoroutine());
        }

        void OnDisable()
        {
            StopAllCoroutines();
        }

        IEnumerator MovementCoroutine()
        {
            float distToPoint = 0f;
            point = GetNewPoint();
            while (true)
            {
                IKillable targetKillable = MovementModule.Mob.TargeterModule.Target.GetComponent<IKillable>();
                if (GetDistanceToTartget() < AggroDistance && (Time.time - startCalm > CalmTime) &&
                    targetKillable.IsAlive && MovementModule.Mob.LifeModule.IsAlive)
                {
                    yield return Attack();
                }

                if (MovementModule.IsAvoiding)
                {
                    yield return AvoidWait();
                }

                // A dead mob ends the coroutine; OnEnable starts a new one on reuse.
                if (!MovementModule.Mob.LifeModule.IsAlive)
                {
                    yield break;
                }

                Rotate(point);
                Move();
                distToPoint = Vector2.Distance(MovementModule.Mob.Position, point);
                // Arrival within 0.1 units picks the next point before the pause, so movement
                // resumes toward it afterwards.
                if (distToPoint < 0.1f)
                {
                    point = GetNewPoint();
                    yield return new WaitForSeconds(WanderStayTime);
                }
                yield return null;
            }
        }
        IEnumerator Attack()
        {
            baseSpeed = Speed;
            baseRotSpeed = RotSpeed;

            var startTime = Time.time;
            // Prepare phase: the mob only turns toward the target and does not move.
            while (Time.time - startTime < PrepareTime)
            {
                Rotate(MovementModule.Mob.TargeterModule.Target.transform.position);
                yield return null;
            }

            var targetKillable = MovementModule.Mob.TargeterModule.Target.GetComponent<IKillable>();
            while (!isDamageDone && targetKillable.IsAlive && MovementModule.Mob.LifeModule.IsAlive)
            {
                // Avoidance ends the charge early: speeds are restored, but startCalm and
                // isDamageDone stay unchanged, so the calm period is not restarted.
                if (MovementModule.IsAvoiding)
                {
                    yield return AvoidWait();
                    Speed = baseSpeed;
                    RotSpeed = baseRotSpeed;
                    yield break;
                }
                Rotate(MovementModule.Mob.TargeterModule.Target.transform.position);
                Move();
                // Speed and turn rate both rise by Acceleration per second; with defaults, both
                // are 3 after 2 s of charging.
                Speed += Acceleration * Time.deltaTime;
                RotSpeed += Acceleration * Time.deltaTime;
                yield return null;
            }

            isDamageDone = false;
            startCalm = Time.time;
            Speed = baseSpeed;
            RotSpeed = baseRotSpeed;
            point = GetNewPoint();
        }

        IEnumerator AvoidWait()
        {
            while (MovementModule.IsAvoiding)
            {
                yield return null;
            }
            // Picks a new wander point once avoidance ends.
            point = GetNewPoint();

        }

        Vector2 GetNewPoint()
        {
            // Random point on a circle of WanderRadius around the mob, clamped by the field.
            var newPoint = (Vector2)MovementModule.Mob.Position + Field.GetRandomPositionOnCircle(WanderRadius);
            return Singleton<Field>.Instance.ClampToFieldPoint(newPoint);
        }

        void Rotate(Vector2 point)
        {
            var dir = point - (Vector2)MovementModule.Mob.Position;
            // MoveTowards shifts the up vector toward dir by at most RotSpeed·deltaTime in length,
            // so turning slows as the two converge; only the resulting direction affects up.
            MovementModule.Mob.GraphicsModule.RotatableGraphics.up = Vector2.MoveTowards(
                MovementModule.Mob.GraphicsModule.RotatableGraphics.up,
                dir,
                RotSpeed * Time.deltaTime);
        }

        float GetDistanceToTartget()
        {
            return Vector2.Distance(MovementModule.Mob.TargeterModule.Target.transform.position,
                                    MovementModule.Mob.Position);
        }

        public void Move()
        {
            // Forward motion along the graphics' up axis, scaled by the global modifier and the
            // frame time.
            var speed = Speed * MobComponent.GlobalSpeedModifier;
            var deltaTime = Time.deltaTime;
            var position = MovementModule.Mob.Position;
            position.x += speed * MovementModule.Mob.GraphicsModule.RotatableGraphics.up.x * deltaTime;
            position.y += speed * MovementModule.Mob.GraphicsModule.RotatableGraphics.up.y * deltaTime;
            MovementModule.Mob.Position = position;
        }
    }
}
