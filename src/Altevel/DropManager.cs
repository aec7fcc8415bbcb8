using System.Collections.Generic;
using System.Linq;

namespace Altevel
{
    /// <summary>
    /// Drops a chosen weapon: the pickup whose WeaponSwitcher gives that weapon.
    /// </summary>
    public class DropManager : DropManagerBase<DropManager>
    {
        public List<LootPickup> WeaponPickups = new List<LootPickup>();

        public void DropWeapon(TypeOfWeapon weapon, UnityEngine.Vector2 position)
        {
            Drop(WeaponPickups.First(p => p.Effect.GetComponent<WeaponSwitcher>().WeaponType == weapon), position);
        }
    }
}
