/*
 * A weapon whose shot requests a single bullet at the spawn offset and leaves its flight to the
 * bullet.
 */
using UnityEngine;

namespace Altevel
{
	public class Revolver : WeaponComponent
	{
		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponRevolver; }
		}

		protected override void DoShot()
		{
			GetBullet(BulletSpawnOffset);
		}
	}
}
