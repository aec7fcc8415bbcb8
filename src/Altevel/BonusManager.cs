using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Holds the bonus objects of the battle zone as its children and activates them on the
    /// player: each IPlayerActivatable of the object acts, and its TimedActivator starts again.
    /// </summary>
    public class BonusManager : Singleton<BonusManager>
    {
        public void ActivateBonus<T>() where T : Component, IPlayerActivatable
        {
            ActivateBonus(GetComponentInChildren<T>(true).gameObject, Singleton<Player>.Instance);
        }

        public void ActivateBonus(GameObject bonus, Player player)
        {
            var timer = bonus.GetComponent<TimedActivator>();
            if (timer != null)
            {
                timer.Restart();
            }
            foreach (var activatable in bonus.GetComponents<IPlayerActivatable>())
            {
                activatable.Activate(player);
            }
            bonus.SetActive(true);
        }
    }
}
