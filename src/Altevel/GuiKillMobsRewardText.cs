/*
 * Shows the payoff of the scene's MobCurvedPayer and rereads it each time the object is enabled.
 * The payer is found once in Awake, so an active MobCurvedPayer must exist at that point.
 */
using Altevel;
using Soomla.Store;
using UnityEngine.UI;
using Altevel.AlienMassacreStore;
using UnityEngine;

namespace Altevel {
    public class GuiKillMobsRewardText : AutocacheBehaviour<Text> {
        private MobCurvedPayer payer;

        protected virtual void Awake() {
            this.payer = FindObjectOfType<MobCurvedPayer>();
        }

        public void OnEnable() {
            int payoff = payer.GetPayoff();
            this.cachedComponent.text = payoff.ToString();
        }
    }
}
