/*
 * Tracks a pooled mob's health. Enabling refills it and turns the collider on. Each hit passes
 * through a modifiable damage event, is subtracted, is trimmed to the health actually lost, and is
 * then announced through local events and the global listener. A hit that leaves zero or less
 * plays the death animation, disables the collider, raises the kill notifications and schedules a
 * return to the pool. That return resets the graphics and deactivates the object, ready for the
 * next enable.
 */
using UnityEngine;

namespace Altevel
{
    public class MobLifeModule : AutocacheBehaviour<MobComponent>, IDamageReceiver, IKillable, IMonoInterface
    {
        [HideInInspector]
        public float CurrentHealth;

        [SerializeField]
        public float Health = 100f;

        public float GetMaxHealth()
        {
            return Health;
        }

        public bool IsAlive
        {
            get
            {
                // Zero counts as dead, so a hit that leaves exactly 0 health kills.
                return CurrentHealth > 0;
            }
        }

        protected virtual void OnEnable()
        {
            cachedComponent.MobCollider.enabled = true;
            // Runs on every reuse from the pool, restoring full health.
            CurrentHealth = Health;
        }

        public void ReceiveDamage(IDamageDealer dealer, ref float amount)
        {
            // A corpse waiting for its pool return takes no more hits and dies only once.
            if (!IsAlive)
                return;

            var originalDamage = amount;
            // Handlers may change amount through the ref before it is applied; they also receive
            // the unmodified value.
            OnDamageReceiving(originalDamage, ref amount);

            CurrentHealth -= amount;
            if (CurrentHealth < 0)
            {
                // Reports only the health actually removed, and the caller sees this through the
                // ref: 30 health hit for 50 ends at -20, and amount becomes 30.
                amount += CurrentHealth;
            }

            OnDamageReceived(dealer, amount);
            Singleton<MobEventListener>.Instance.NotifyMobReceiveDamage(cachedComponent, dealer, amount);

            if (IsAlive) return;

            cachedComponent.GraphicsModule.DeathAnimation(dealer.gameObject.transform.up);
            cachedComponent.MobCollider.enabled = false;
            // Deactivation is deferred through a coroutine with an argument of 3; until then the
            // mob stays active, but the IsAlive check ignores further hits.
            StartCoroutine(UtilsCoroutine.Invoke(3, ReturnToThePool));

            OnKilled(dealer);
            Singleton<MobEventListener>.Instance.NotifyMobKilled(cachedComponent, dealer);
        }

        private void ReturnToThePool()
        {
            // Stops pending coroutines and swaps main and death graphics back, so the next enable
            // starts from the living look.
            StopAllCoroutines();
            cachedComponent.GraphicsModule.MainGraphics.SetActive(true);
            cachedComponent.GraphicsModule.DeathGraphics.SetActive(false);
            gameObject.SetActive(false);
        }

        public event ValueModifierEventHandler DamageReceiving;
        public event TypedEventHandler<IDamageReceiver, IDamageDealer, float> DamageReceived;
        public event TypedEventHandler<IKillable, IDamageDealer> Killed;

        protected virtual void OnDamageReceiving(float originalvalue, ref float modifiedvalue)
        {
            var handler = DamageReceiving;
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

        GameObject IMonoInterface.gameObject
        {
            get { return base.gameObject; }
        }
    }
}
