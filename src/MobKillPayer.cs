/*
 * Adds up a cost for each mob killed and pays the total as soft currency when the player dies.
 */
using System.Collections.Generic;
using System.Linq;
using Altevel;
using UnityEngine;

public class MobKillPayer : MonoBehaviour
{
    public List<MobCost> MobCosts; 

    private float cachedPayoff;

    private void Start()
    {
        Singleton<MobEventListener>.Instance.Killed += this.OnMobKilled;
        Singleton<Player>.Instance.Died += this.PlayerDied;

        this.cachedPayoff = 0;
    }

    private void PlayerDied(Player sender, IDamageDealer dealer)
    {
        Singleton<Altevel.AlienMassacreStore.Store>.Instance.AddSoft(this.GetPayoff(), true);
        Debug.Log("SOFT ADDED: " + this.cachedPayoff);
    }

    private void OnMobKilled(MobEventListener sender, MobComponent mob, IDamageDealer dealer)
    {
        // MobCosts needs an entry for every mob type that can be killed.
        this.cachedPayoff += this.MobCosts.First(x => x.TypeOfMob == mob.TypeOfMob).Cost;
    }

    public int GetPayoff()
    {
        // The float total is truncated, so 12.9 pays 12.
        return (int)this.cachedPayoff;
    }

}
