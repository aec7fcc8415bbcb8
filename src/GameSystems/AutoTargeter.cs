/*
 * Aims the player's ship at the nearest mob while the auto-fire mode is on. While enabled, Update
 * picks a target again once SelectionRate seconds have passed, or sooner when the current target
 * is gone, disabled or has negative Health. It then turns the rotatable graphics toward that
 * target. Enabling or disabling the component sets the AutoTarget flag on the fire joystick and on
 * PlayerInput, so those stop aiming by hand. Disabling also shows the joystick background again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GameSystems
{
    public class AutoTargeter : MonoBehaviour
    {
        /// <summary>
        /// Caps how many colliders one physics query can return into nearestEnemies.
        /// </summary>
        const int ArraySize = 20;
        public float SelectionRate = 1;
        public Joystick FireJoystick;
        public PlayerInput PlayerInput;
        public float Offset = 30;
        public string MobsLayerName = "Mobs";
        public Image JoystickBackground;
        public float RotationSpeed = 1;
        public bool SmootheRotation;

        float lastSelectionTime;
        MobComponent target;
        PlayerComponent player;
        readonly Collider2D[] nearestEnemies = new Collider2D[ArraySize];
        Camera mainCamera;
        int mobsLayer;
        bool fireMode;

        public void SwitchFireMode()
        {
            // Setting enabled also fires Unity's own OnEnable/OnDisable. The direct call repeats
            // the same flag writes, so the result is the same.
            fireMode = !fireMode;
            enabled = fireMode;
            if (fireMode) OnEnable();
            else OnDisable();
        }

        public void SetActiveAutoTarget(bool value)
        {
            // Relies on Unity's enable callbacks alone to update the joystick and input flags.
            fireMode = value;
            enabled = value;
        }

        protected virtual void Awake()
        {
            player = GetComponent<PlayerComponent>();
            mobsLayer = LayerMask.NameToLayer(MobsLayerName);
            mainCamera = Camera.main;
        }

        protected virtual void OnEnable()
        {
            FireJoystick.AutoTarget = true;
            PlayerInput.AutoTarget = true;
            JoystickBackground.enabled = false;

        }

        protected virtual void OnDisable()
        {
            FireJoystick.AutoTarget = false;
            PlayerInput.AutoTarget = false;
            JoystickBackground.enabled = true;
        }

        protected virtual void Update()
        {
            // Both branches call SelectTarget. The else branch only makes the reselect happen
            // before the timer runs out.
            if (Time.time - lastSelectionTime > SelectionRate)
                SelectTarget();
            else if ((target == null) || !target.enabled || target.Health < 0)
                SelectTarget();

            if (target == null)
                return;

            // Points from the target to the player, and uses the player's z.
            var dir = -target.transform.position + transform.position;
            dir.z = transform.position.z;

            if (SmootheRotation)
            {
                // Starts one coroutine each frame. Each one moves the graphics a single step.
                StartCoroutine("SmootheRotate", dir);
            }
            else
            {
                player.RotatableGraphics.up = dir;
            }

        }

        //Rotate ship more smoothly
        IEnumerator SmootheRotate(Vector3 targetDirection)
        {
            // Moves up by at most deltaTime * RotationSpeed. For example, 0.02 s at speed 1 gives
            // 0.02 units per frame.
            player.RotatableGraphics.up = Vector3.MoveTowards(player.RotatableGraphics.up, targetDirection,
                                                              Time.deltaTime * RotationSpeed);
            yield break;
        }


        void SelectTarget()
        {
            Collider2D nearestEnemy = null;
            int count;

            Transform playerTransform = transform;
            Vector3 position = playerTransform.position;

            // The largest search radius: a quarter of the orthographic size.
            float maxSearchRadius = mainCamera.orthographicSize / 4;
            // Starting at half and doubling before the first query means the first circle already
            // has the full radius. With orthographicSize 8, the circle is 2 units and the loop
            // runs once.
            float searchRadius = maxSearchRadius / 2;
            do
            {
                searchRadius *= 2;
                // Only colliders on the mobs layer are returned, up to ArraySize of them.
                count = Physics2D.OverlapCircleNonAlloc(position, searchRadius, nearestEnemies, 1 << mobsLayer);

            } while (count == 0 && searchRadius < maxSearchRadius);

            if (count == 0)
            {
                // The fallback area is the screen inset by Offset pixels. The horizontal inset is
                // scaled by the camera aspect.
                Vector3 bottomLeftCorner = mainCamera.ScreenToWorldPoint(new Vector2(Offset * mainCamera.aspect, Offset));
                Vector3 upperRightCorner = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width - Offset * mainCamera.aspect, Screen.height - Offset));
                count = Physics2D.OverlapAreaNonAlloc(bottomLeftCorner, upperRightCorner, nearestEnemies, 1 << mobsLayer);
                // If nothing is on screen either, the previous target is kept.
                if (count == 0)
                    return;
            }

            float nearestEnemySqr = float.MaxValue;

            for (int i = 0; i < count; i++)
            {
                // Compares squared 2D distances and ignores z. A strict less-than keeps the first
                // of any equal distances.
                float enemySqr = ((Vector2)(nearestEnemies[i].transform.position - position)).sqrMagnitude;
                if (!(enemySqr < nearestEnemySqr)) continue;
                nearestEnemySqr = enemySqr;
                nearestEnemy = nearestEnemies[i];
            }

            target = nearestEnemy.GetComponent<MobComponent>();
            // Resets the reselect timer only when a target was found.
            lastSelectionTime = Time.time;
        }
    }
}
