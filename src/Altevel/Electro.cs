/*
 * A weapon whose shot just requests one bullet at the spawn offset, without setting its velocity
 * here.
 */
namespace Altevel
{
	public class Electro : WeaponComponent
	{
		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponElectrogun; }
		}

		protected override void DoShot()
		{
			GetBullet(BulletSpawnOffset);
		}
	}
}
