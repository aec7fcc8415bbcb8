/*
 * Events report each stage of a repair: BeginRecovery when a player comes in, RecoveryProgress
 * every frame with the 0..1 share, then EndRecovery on leaving or Recovered once health reaches
 * MaxHealth; isRecovering gates Update's growth between them.
 */
using System;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A broken object that the player repairs by staying next to it (inside its trigger): its
    /// health grows by RecoverySpeed a second until it is full, and it is then recovered.
    /// </summary>
    [RequireComponent(typeof(CircleCollider2D))]
    public class RecoverableObject : MonoBehaviour
    {
        public float Health;
        public float MaxHealth = 100f;
        public float RecoverySpeed = 20f;

        public event Action<RecoverableObject> BeginRecovery;
        public event Action<RecoverableObject> EndRecovery;
        public event Action<RecoverableObject, float> RecoveryProgress;
        public event Action<RecoverableObject> Recovered;

        /// <summary>
        /// Set on entry, cleared on exit or completion; while false, Update changes nothing.
        /// </summary>
        private bool isRecovering;

        public float HealthNormalized
        {
            get { return Mathf.Clamp01(Health / MaxHealth); }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // A full object ignores the player, so nothing restarts a finished repair.
            if (collision.GetComponent<Player>() == null || HealthNormalized >= 1)
                return;

            isRecovering = true;
            if (BeginRecovery != null) BeginRecovery(this);
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            // Exits of other colliders, or exits after completion, raise no EndRecovery.
            if (!isRecovering || collision.GetComponent<Player>() == null)
                return;

            isRecovering = false;
            if (EndRecovery != null) EndRecovery(this);
        }

        private void Update()
        {
            if (!isRecovering)
                return;

            // Capped at MaxHealth: with Health 90, speed 20 and a 1 s frame, the sum 110 becomes
            // 100.
            Health = Mathf.Min(Health + RecoverySpeed * Time.deltaTime, MaxHealth);
            if (RecoveryProgress != null) RecoveryProgress(this, HealthNormalized);
            if (HealthNormalized < 1)
                return;

            isRecovering = false;
            if (Recovered != null) Recovered(this);
        }
    }
}
