/*
 * Pays soft currency when the player dies. The amount comes from an AnimationCurve read at the
 * session's play time.
 */
namespace Altevel
{
    using UnityEngine;

    public class MobCurvedPayer : MonoBehaviour
    {
        public AnimationCurve Curve;

        private void Start()
        {
            Singleton<Player>.Instance.Died += this.PlayerDied;
        }

        private void PlayerDied(Player sender, IDamageDealer args)
        {
            var payoff = GetPayoff();
            Singleton<Altevel.AlienMassacreStore.Store>.Instance.AddSoft(payoff, true);
            Debug.Log("SOFT ADDED: " + payoff);
        }

        public int GetPayoff()
        {
            // PlayTime is divided by 60, so 90 reads the curve at 1.5. The int cast drops the
            // fraction, so 12.7 pays 12.
            return (int)Curve.Evaluate(Singleton<GameStatManager>.Instance.SessionStatistic.PlayTime / 60f);
        }
    }
}
