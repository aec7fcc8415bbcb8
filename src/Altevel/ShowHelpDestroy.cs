/*
 * Spawner hint that, when Check passes, listens to Killed on every spawner present at Awake; the
 * first kill of any of them removes all those handlers, hides Objects and swaps the message to
 * FindRestOfSpawners.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowHelpDestroy : ShowGameplayHelpBase
    {
        KillableMobSpawnerObject[] spawners;

        protected override void Awake()
        {
            base.Awake();

            if (!Check()) return;

            spawners = FindObjectsOfType<KillableMobSpawnerObject>();
            foreach (var obj in spawners)
            {
                obj.Killed += MobSpawnerObject_Killed;
            }
        }

        /// <summary>
        /// Unsubscribes from every spawner, not just the sender, so only the first kill reaches
        /// this.
        /// </summary>
        void MobSpawnerObject_Killed(IKillable sender, IDamageDealer dealer)
        {
            foreach (var obj in spawners)
            {
                obj.Killed -= MobSpawnerObject_Killed;
            }
            Hide();

            var text = LeanLocalization.GetTranslationText(LocalizationKeys.FindRestOfSpawners);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
        }

        public override void Show()
        {
            base.Show();
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.FindDestroySpawners);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
        }
    }
}
