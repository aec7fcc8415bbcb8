/*
 * A pickup that, on activation, replaces the player's weapon with the Arsenal weapon for
 * WeaponType. Owner keeps the player it was given to.
 */
using UnityEngine;
using GameSystems.Effects;
using Singleton;

namespace GameSystems.Effects
{
    public class WeaponSwitcher : MonoBehaviour, IMonoInterface, IPlayerActivatable
    {
        public PlayerComponent Owner
        {
            get;
            private set;
        }

        public TypeOfWeapon WeaponType;

        public void Activate(PlayerComponent player)
        {
            Owner = player;
            Owner.Weapon = Singleton<Arsenal>.Instance.GetWeapon(WeaponType);
        }

        GameObject IMonoInterface.gameObject
        {
            get
            {
                return base.gameObject;
            }
        }
    }
}
