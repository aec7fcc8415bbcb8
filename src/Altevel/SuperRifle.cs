/*
 * Fires two bullets per shot, the second at the spawn offset mirrored in x, after turning the
 * weapon by a random angle of up to Scatter degrees either way; when not firing, Update eases that
 * angle back to zero.
 */
using UnityEngine;

namespace Altevel
{
	public class SuperRifle : WeaponComponent
	{
		private float scatterAngle = 0.0f;
		private Quaternion scatterRotation = Quaternion.identity;

		[Header("Weapon Accuracy")]
		public float Scatter = 2.0f;

		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponSuperRifle; }
		}

		protected override void Update()
		{
			base.Update();
			if (!IsFiring)
			{
				scatterAngle = Mathf.Lerp(scatterAngle, 0.0f, Time.deltaTime);
				scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle*Mathf.Deg2Rad);
				transform.localRotation = scatterRotation;
			}
		}

		protected override void DoShot()
		{
			scatterAngle = Random.Range(-Scatter, Scatter);
			scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle*Mathf.Deg2Rad);
			transform.localRotation = scatterRotation;
		    GetBullet(BulletSpawnOffset);
		    // Only x is negated, so the pair sits symmetrically about the weapon's local y axis.
		    Vector3 secondBulletOffset = new Vector3(-BulletSpawnOffset.x, BulletSpawnOffset.y, 0);
		    GetBullet(secondBulletOffset);
		}
	}
}
