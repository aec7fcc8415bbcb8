using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Activates bonus objects on the player: the object is turned on, its TimedActivator starts
    /// again and each of its IPlayerActivatable components acts. The bonuses that the game grants
    /// by itself (the invulnerability after a revive) are its children.
    /// </summary>
    public class BonusManager : Singleton<BonusManager>
    {
        public void ActivateBonus<T>() where T : Component, IPlayerActivatable
        {
            ActivateBonus(GetComponentInChildren<T>(true).gameObject, Singleton<Player>.Instance);
        }

        public void ActivateBonus(GameObject bonus, Player player)
        {
            // Active before the effects act, so that the HUD finds the bonus running.
            bonus.SetActive(true);
            var timer = bonus.GetComponent<TimedActivator>();
            if (timer != null)
            {
                timer.Restart();
            }
            foreach (var activatable in bonus.GetComponents<IPlayerActivatable>())
            {
                activatable.Activate(player);
            }
        }
    }
}
