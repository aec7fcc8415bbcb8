using System;

namespace Altevel
{
    /// <summary>
    /// The bus of mob events: the life modules report damage and kills here, and the statistics,
    /// missions, rewards, perks and sounds listen.
    /// </summary>
    public class MobEventListener : Singleton<MobEventListener>
    {
        public event TypedEventHandler<MobEventListener, MobComponent, IDamageDealer> Killed;
        public event Action<MobEventListener, MobComponent, IDamageDealer, float> Damaged;
        public event Action<MobEventListener, MobComponent, IDamageReceiver, float> Atack;

        public void NotifyMobKilled(MobComponent mob, IDamageDealer dealer)
        {
            var handler = Killed;
            if (handler != null) handler(this, mob, dealer);
        }

        public void NotifyMobReceiveDamage(MobComponent mob, IDamageDealer dealer, float amount)
        {
            var handler = Damaged;
            if (handler != null) handler(this, mob, dealer, amount);
        }

        public void NotifyMobAtack(MobComponent mob, IDamageReceiver target, float amount)
        {
            var handler = Atack;
            if (handler != null) handler(this, mob, target, amount);
        }
    }
}
