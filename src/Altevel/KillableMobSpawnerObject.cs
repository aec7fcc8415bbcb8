using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A mob nest: a timed spawner that the player's bullets can destroy. At zero health it stops
    /// spawning, reports Killed and leaves the field.
    /// </summary>
    public class KillableMobSpawnerObject : MobSpawnerObject, IKillable
    {
        public float Health = 100f;

        public event TypedEventHandler<IDamageReceiver, IDamageDealer, float> DamageReceived;
        public event TypedEventHandler<IKillable, IDamageDealer> Killed;

        public bool IsAlive
        {
            get { return Health > 0; }
        }

        public void ReceiveDamage(IDamageDealer dealer, ref float amount)
        {
            if (!IsAlive)
                return;

            Health -= amount;
            if (DamageReceived != null) DamageReceived(this, dealer, amount);
            if (IsAlive)
                return;

            IsStopped = true;
            gameObject.SetActive(false);
            if (Killed != null) Killed(this, dealer);
        }
    }
}
