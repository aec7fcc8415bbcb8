/*
 * A fan spread: BulletsPerShoot pellets evenly across Scatter degrees with small angular jitter,
 * each given 90 to 150 percent of BulletSpeed; the loop ends early if GetBullet returns null.
 */
using UnityEngine;

namespace Altevel
{
	public class SuperShotgun : WeaponComponent
	{
		[Header("Weapon Accuracy")]
		public float Scatter = 15.0f;

		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponPompgun; }
		}

		protected override void DoShot()
		{
			// Example: Scatter 15 and 5 pellets give 3 degree steps and base angles -6, -3, 0, 3,
			// 6, centred on the aim.
			float scatterAnglePerBullet = Scatter/BulletsPerShoot;
			for (int i = 0; i < BulletsPerShoot; i++)
			{
				BulletComponent bullet = GetBullet(BulletSpawnOffset);

				if (bullet == null)
				{
					break;
				}

				float scatterAngle = (i - (BulletsPerShoot - 1)/2f)*scatterAnglePerBullet;
				float randomness = BulletsPerShoot/Scatter*Random.Range(-0.2f, 0.2f);
				scatterAngle += randomness;

				Quaternion scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle*Mathf.Deg2Rad);
				Quaternion bulletLocalRotation = bullet.transform.rotation;
				scatterRotation = scatterRotation*bulletLocalRotation;
				bullet.transform.rotation = scatterRotation;


				Vector2 direction = QuaternionExt.Quaternion2DGetUp(ref scatterRotation);

				// The speed range is skewed upwards and averages 1.2 times BulletSpeed, which
				// stretches the pellet group along its flight.
				float speedRandomness = Random.Range(0.9f, 1.5f);

				bullet.Velocity = direction*BulletSpeed*speedRandomness;
			}
		}
	}
}
