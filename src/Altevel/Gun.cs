/*
 * A basic weapon whose shot requests a single bullet at the spawn offset.
 */
using UnityEngine;

namespace Altevel
{
	public class Gun : WeaponComponent //Pistolet
	{
		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponGun; }
		}

		protected override void DoShot()
		{
			GetBullet(BulletSpawnOffset);
		}
	}
}
