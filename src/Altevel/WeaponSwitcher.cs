/*
 * A pickup that, on activation, records the player as owner and switches the player's weapon to
 * WeaponType.
 */
using UnityEngine;

namespace Altevel
{
	public class WeaponSwitcher : MonoBehaviour, IPlayerActivatable
	{
		public TypeOfWeapon WeaponType;

		public Player Owner { get; private set; }

		public void Activate(Player player)
		{
			Owner = player;
			Owner.SetWeapon(WeaponType);
		}
	}
}
