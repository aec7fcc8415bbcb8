using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The part of a mob that deals its attack damage: while the mob touches its living target it
    /// hits it for Damage, at most once every AttackDelay seconds.
    /// </summary>
    public class MobDamageModule : AutocacheBehaviour<MobComponent>, IDamageDealer
    {
        public float Damage = 10f;
        public float AttackDelay = 1f;

        private float lastAttackTime;

        public event TypedEventHandler<IDamageDealer, IDamageReceiver, float> DamageDone;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Attack(collision);
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            Attack(collision);
        }

        private void Attack(Collider2D collision)
        {
            if (collision != cachedComponent.TargeterModule.TargetCollider || Time.time - lastAttackTime < AttackDelay)
                return;

            var target = collision.GetComponent<IKillable>();
            if (!target.IsAlive)
                return;

            lastAttackTime = Time.time;
            var amount = Damage;
            target.ReceiveDamage(this, ref amount);
            Singleton<MobEventListener>.Instance.NotifyMobAtack(cachedComponent, target, amount);
            OnDamageDone(target, amount);
        }

        protected virtual void OnDamageDone(IDamageReceiver args0, float args1)
        {
            var handler = DamageDone;
            if (handler != null) handler(this, args0, args1);
        }
    }
}
