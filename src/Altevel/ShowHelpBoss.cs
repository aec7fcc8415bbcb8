/*
 * Boss hint that, once Check passes in Awake, counts damage events on the boss's LifeModule and
 * hides its Objects when the count runs out.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowHelpBoss : ShowGameplayHelpBase
    {
        public int HitCounts = 5;

        protected override void Awake()
        {
            base.Awake();

            if (!Check()) return;

            var boss = FindObjectOfType<BossMobComponent>();
            boss.LifeModule.DamageReceived += Boss_DamageReceived;
        }

        void Boss_DamageReceived(IDamageReceiver sender, IDamageDealer dealer, float amount)
        {
            // Counts down first, so with HitCounts 5 hits one to five leave it at 0 and return,
            // and the sixth drops it to -1, unsubscribes and hides.
            HitCounts--;
            if (HitCounts >= 0) return;

            sender.DamageReceived -= Boss_DamageReceived;
            Hide();
        }

        public override void Show()
        {
            base.Show();
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.KillBigFatMob);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
        }
    }
}
