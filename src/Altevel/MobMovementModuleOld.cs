/*
 * Self-contained mob steering. Awake picks a rotation delegate and a speed delegate by mob type
 * and snapshots them. Each Update while alive turns the mob toward its target plus the rotation
 * offset, then advances it along its up axis unless it is inside the stop distance. Hitting an
 * obstacle-layer trigger starts SmoothAvoid, which sets zero speed and no offset, steers a far
 * waypoint away from the obstacle, drives briefly, steers back and restores the snapshot.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Altevel
{
    public class MobMovementModuleOld : AutocacheBehaviour<MobComponent>
    {
        private static int obstacleLayer = -1;
        private static int ignoreBulletLayer = -1;

        public static int ObstacleLayer = LayerMask.NameToLayer("Obstacles");
        public static int IgnoreBulletLayer = LayerMask.NameToLayer("IgnorBulletObst");

        public float Speed = 1f;

        private float uniqueRotationSeed;
        private float uniqueRotationFrequency;
        private float uniqueRotationAmplitude;
        public Func<float> RotationFunction;
        public Func<float> MoveSpeedFunction;
        [Header("Movement Behaviour")]
        public float Period = 1f;
        public float PulseRatio = 0.3f;

        private Vector3 waypoint;
        private bool isAvoiding;
        private IEnumerator prevCor;

        private float initSpeed;
        private Func<float> initRotFunc;
        private Func<float> initSpeedFunc;

        protected virtual void Awake()
        {
            // Per-instance randomness: a phase offset between -180 and 180 degrees, converted
            // through the Deg2Rad amplitude, and a frequency factor from 1 to 1.5.
            uniqueRotationSeed = UnityEngine.Random.Range(-180f, 180f);
            uniqueRotationFrequency = UnityEngine.Random.Range(1f, 1.5f);
            uniqueRotationAmplitude = Mathf.Deg2Rad;

            // Unlisted mob types fall back to a sine rotation with constant speed.
            switch (cachedComponent.TypeOfMob)
            {
                case TypeOfMob.Moon_1Greengo:
                    RotationFunction = Cos2Function;
                    MoveSpeedFunction = ConstantSpeedFunction;
                    break;
                case TypeOfMob.Moon_2Mozg:
                    RotationFunction = SinFunction;
                    MoveSpeedFunction = DecelerationFunction;
                    break;
                case TypeOfMob.Moon_4Crabs:
                    RotationFunction = SinFunction;
                    MoveSpeedFunction = SquareWaveFunction;
                    break;
                case TypeOfMob.Moon_6Robot:
                    RotationFunction = ModFunction;
                    MoveSpeedFunction = SquareWaveFunction;
                    break;
                case TypeOfMob.Moon_5Roller:
                    RotationFunction = DrunkFunction;
                    MoveSpeedFunction = SinSpeedFunction;
                    break;
                case TypeOfMob.Moon_3Sponge:
                    RotationFunction = Cos2Function;
                    MoveSpeedFunction = SquareWaveFunction;
                    break;
                case TypeOfMob.Moon_7Veget:
                    RotationFunction = TanFunction;
                    MoveSpeedFunction = ConstantSpeedFunction;
                    break;
                case TypeOfMob.Moon_8Worm:
                    RotationFunction = StraightFunction;
                    MoveSpeedFunction = AcceleretionFunction;
                    break;
                default:
                    RotationFunction = SinFunction;
                    MoveSpeedFunction = ConstantSpeedFunction;
                    break;
            }
            // Snapshots that SmoothAvoid restores after overriding speed and behaviour.
            initSpeed = Speed;
            initRotFunc = RotationFunction;
            initSpeedFunc = MoveSpeedFunction;
        }

        public virtual void Update()
        {
            if (cachedComponent.LifeModule.IsAlive)
            {
                UpdateMobTransform();
            }
        }

        protected virtual void OnEnable()
        {
            // Picks +1 or -1, since the integer Range excludes 2; this fixes the side Cos2Function
            // leans to and the way avoidance sweeps turn.
            minus = UnityEngine.Random.Range(0,2) == 1 ? -1 : 1;
        }

        private void UpdateMobTransform()
        {
            var position = cachedComponent.Position;
            var rotation = cachedComponent.Rotation;

            var target = cachedComponent.TargeterModule.Target;
            // Stop radius scales with the target collider's bounds: a 2×2 box has a squared
            // diagonal of 8, giving 0.8, so the mob halts within about 0.89 units.
            var sqrStopDistance = cachedComponent.TargeterModule.TargetCollider.bounds.size.sqrMagnitude * 0.1f;

            // While avoiding, the mob steers at the sweeping waypoint instead of the target.
            var targetPosition = isAvoiding ? waypoint : target.transform.position;

            var dir3 = targetPosition - position;
            Vector2 dir = new Vector2(dir3.x, dir3.y);

            var sqrDist = dir.sqrMagnitude;

            var angle = (float)Math.Atan2(dir.y, dir.x);

            // Atan2 measures from +x, and subtracting PI/2 turns the up axis along dir. When dir.x
            // is within 1e-5 of zero and the target is not below, the base angle is forced to 0.
            var rot_z = Math.Abs(dir.x) < 1e-5 && dir.y >= 0 ? 0 : angle - Mathf.PI / 2;
            rot_z += RotationFunction();
            QuaternionExt.Quaternion2DFromRotation(ref rotation, rot_z);
            // Rotation is written even inside the stop distance, so a halted mob keeps turning
            // toward its goal.
            cachedComponent.Rotation = rotation;
            if (sqrDist < sqrStopDistance)
            {
                return;
            }

            // Moves along the new heading's up axis, so the rotation offset bends the path
            // directly; speed is scaled by the global modifier and the frame time.
            var moveVelocity = QuaternionExt.Quaternion2DGetUp(ref rotation);
            var speed = MoveSpeedFunction() * MobComponent.GlobalSpeedModifier;
            var deltaTime = Time.deltaTime;
            position.x += speed * moveVelocity.x * deltaTime;
            position.y += speed * moveVelocity.y * deltaTime;

            cachedComponent.Position = position;
        }

        protected virtual void OnTriggerEnter2D(Collider2D collision)
        {
            var collLayerId = collision.gameObject.layer;
            if (collLayerId == ObstacleLayer || collLayerId == IgnoreBulletLayer)
            {
                // A second obstacle during avoidance cancels the running sweep and flips minus, so
                // the new sweep turns the other way.
                if (isAvoiding)
                {
                    StopCoroutine(prevCor);
                    minus = -minus;
                }
                prevCor = SmoothAvoid(collision);
                StartCoroutine(prevCor);
            }
        }

        //anti local minimum function
        private int minus;
        private IEnumerator SmoothAvoid(Collider2D collision)
        {
            // Zero Speed makes ConstantSpeedFunction return 0, so the mob turns on the spot during
            // the sweeps, and StraightFunction removes the offset.
            MoveSpeedFunction = ConstantSpeedFunction;
            RotationFunction = StraightFunction;
            Speed = 0;

            var colliderCenter = collision.bounds.center;
            // A restarted avoid keeps the current waypoint as its starting heading; a fresh one
            // starts from the target.
            waypoint = isAvoiding ? waypoint : cachedComponent.TargeterModule.Target.transform.position;

            var currentDirection = (waypoint - cachedComponent.Position).normalized;
            var rotAngleStep = 5;
            var angleOffset = 45;
            // Goal heading: straight away from the collider's centre, rotated 45 degrees to the
            // side chosen by minus.
            var newDirection = Quaternion.Euler(0f, 0f, angleOffset * minus)
                * (cachedComponent.Position - colliderCenter).normalized;

            isAvoiding = true;
            // Each frame turns the heading 5 degrees against minus and places the waypoint 100
            // units out along it, stopping once within 5 degrees of the goal; UpdateMobTransform
            // turns the mob toward that waypoint.
            while (Vector2.Angle(currentDirection, newDirection) >= rotAngleStep)
            {
                currentDirection = Quaternion.Euler(0f, 0f, -rotAngleStep * minus) * currentDirection;
                waypoint = cachedComponent.Position + currentDirection * 100;
                yield return null;
            }
            // Drives along the escape heading for one second at the original speed.
            Speed = initSpeed;

            yield return new WaitForSeconds(1f);

            Speed = 0;
            // Turns back 5 degrees per frame toward the target's current position, then restores
            // the snapshot delegates.
            while (Vector2.Angle(newDirection,
                                 cachedComponent.TargeterModule.Target.transform.position - cachedComponent.Position) >= rotAngleStep)
            {
                newDirection = Quaternion.Euler(0f, 0f, rotAngleStep * minus) * newDirection;
                waypoint = cachedComponent.Position + newDirection * 100;
                yield return null;
            }
            Speed = initSpeed;

            MoveSpeedFunction = initSpeedFunc;
            RotationFunction = initRotFunc;
            isAvoiding = false;
        }

        private float GetDefaultRotationArgument()
        {
            // Phase grows linearly with time at Speed/Period times the frequency factor, plus the
            // random offset. For example, Speed 1, Period 1 and factor 1.2 at 10 s with a
            // 90-degree seed give 12 + 1.571 = 13.571, which is then scaled by the global
            // modifier.
            return ((Speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude) * MobComponent.GlobalSpeedModifier;
        }

        public float TanFunction()
        {
            float w = GetDefaultRotationArgument();
            // Uses 1 in place of tan wherever w is within 1e-5 of a multiple of π/2. Abs covers
            // the negative remainders that C# % keeps for negative w.
            var tan = Math.Abs(w % (Mathf.PI / 2)) < 1e-5f ? 1f : Mathf.Tan(w);
            return tan * Mathf.Sin(w);
        }

        public float ModFunction()
        {
            float w = GetDefaultRotationArgument() / 2f;
            // Sums the first four odd sine harmonics with 4/π weights, a truncated square-wave
            // series near ±1, on half the phase.
            return 4 * Mathf.Sin(w) / Mathf.PI + 4 * Mathf.Sin(3 * w) / (3 * Mathf.PI)
                            + 4 * Mathf.Sin(5 * w) / (5 * Mathf.PI) + 4 * Mathf.Sin(7 * w) / (7 * Mathf.PI);
        }

        public float StraightFunction()
        {
            return 0;
        }

        public float Cos2Function()
        {
            float w = GetDefaultRotationArgument();
            // cos² lies in [0,1]; minus puts the whole offset on one side.
            return Mathf.Cos(w) * Mathf.Cos(w) * minus;
        }

        public float DrunkFunction()
        {
            float w = GetDefaultRotationArgument();
            return Mathf.Sin(2 * w) * Mathf.Sin(w);
        }

        public float SinFunction()
        {
            float w = GetDefaultRotationArgument();
            return Mathf.Sin(1.5f * w);
        }

        public float ConstantSpeedFunction()
        {
            return Speed;
        }

        public float SinSpeedFunction()
        {
            var w = (Time.time / Period) + uniqueRotationSeed * uniqueRotationAmplitude;
            var speed = Mathf.Sin(w);
            // sin² runs from 0 to 1, so speed ranges from 0.5 to Speed + 0.5 and repeats every
            // π·Period seconds; the frequency factor is not used.
            return speed * speed * Speed + 0.5f;
        }

        public float SquareWaveFunction()
        {
            // Cycle length in seconds: Period 1, Speed 1 and factor 1 give T ≈ 6.28, so the mob
            // waits for the first PulseRatio fraction (about 1.88 s) and moves at Speed for the
            // rest.
            float T = 2 * Mathf.PI * Period / (Speed * uniqueRotationFrequency);
            float rem = (Time.time % T) / T;
            if (rem > PulseRatio)
            {
                return Speed;
            }
            return 0;
        }

        public float AcceleretionFunction()
        {
            float w = (Speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude;
            // Phase wraps every 1.5, so tan·sin climbs from about 0 to about 14.07 and drops back;
            // Speed sets the pace, not the scale.
            var phase = w % 1.5f;
            var tan = Math.Abs(phase % (Mathf.PI / 2)) < 1e-5f ? 1f : Mathf.Tan(phase);
            return tan * Mathf.Sin(w % 1.5f);
        }

        public float DecelerationFunction()
        {
            float w = (Speed / Period * Time.time * uniqueRotationFrequency) + uniqueRotationSeed * uniqueRotationAmplitude;
            w = Mathf.Abs(w);
            // c runs from 0.001 toward 1 each cycle, so the factor falls from about 6.91 toward 0;
            // for example, w = 1 gives c = 0.501 and about 0.69.
            var c = (w  / 2) % 0.999f + 0.001f;
            return -Mathf.Log(c);
        }
    }
}
