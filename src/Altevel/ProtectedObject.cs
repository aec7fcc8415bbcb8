/*
 * A damageable object that only mobs can hurt. ReceiveDamage lets DamageReceiving handlers adjust
 * the amount through a ref parameter, subtracts the result from health, and reports it through
 * DamageReceived. It raises Killed once health is no longer above zero. Every instance is listed
 * in the static Objects list from Awake until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    public class ProtectedObject : MonoBehaviour, IDamageReceiver, IKillable
    {
        [SerializeField] 
        private LimitedF health = new LimitedF(0, 100, 100);

        public event ValueModifierEventHandler DamageReceiving;

        public event TypedEventHandler<IDamageReceiver, IDamageDealer, float> DamageReceived;

        public event TypedEventHandler<IKillable, IDamageDealer> Killed;

        /// <summary>
        /// Shared by all instances across scenes. An entry leaves only when its object is
        /// destroyed.
        /// </summary>
        public static readonly List<ProtectedObject> Objects = new List<ProtectedObject>();

        public bool IsAlive
        {
            get { return health.Value > 0; }
        }

        public float GetMaxHealth()
        {
            return health.Max;
        }

        public LimitedF Health
        {
            get { return health; }
        }

        void Awake()
        {
            Objects.Add(this);
        }

        private void OnDestroy()
        {
            Objects.Remove(this);
        }

        protected virtual void OnDamageReceiving(float originalvalue, ref float modifiedvalue)
        {
            ValueModifierEventHandler handler = DamageReceiving;
            if (handler != null) handler(this, originalvalue, ref modifiedvalue);
        }

        protected virtual void OnDamageReceived(IDamageDealer args0, float args1)
        {
            var handler = DamageReceived;
            if (handler != null) handler(this, args0, args1);
        }

        protected virtual void OnKilled(IDamageDealer args)
        {
            var handler = Killed;
            if (handler != null) handler(this, args);
        }

        public void ReceiveDamage(IDamageDealer dealer, ref float amount)
        {
            // Damage from any dealer whose GameObject is not on the Mobs layer is dropped before
            // any event fires.
            if (dealer.gameObject.layer != LayerMask.NameToLayer("Mobs"))
            {
                return;
            }

            float originalamount = amount;
            // Handlers receive the original amount and may change amount. The changed value is
            // what gets subtracted and reported.
            OnDamageReceiving(originalamount, ref amount);

            health.Value -= amount;

            OnDamageReceived(dealer, amount);

            // Once health is at or below zero, each further mob hit reaches Killed again.
            // ProtectObjectsTask ignores these repeats through its State check.
            if (IsAlive)
            {
                return;
            }

            Die();
            OnKilled(dealer);
        }

        private void Die()
        {
        }
    }
}
