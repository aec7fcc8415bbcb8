/*
 * Sweeping automatic fire: each shot moves the aim angle by ScatterPower degrees in the current
 * direction, flips the direction once the angle's magnitude exceeds Scatter, and fires one bullet.
 * Between bursts, Update lets the angle relax towards zero.
 */
using UnityEngine;

namespace Altevel
{
	public class SuperMachinegun : WeaponComponent
	{
		private float scatterAngle = 0.0f;
		private float scatterDirection = 1.0f;
		private Quaternion scatterRotation = Quaternion.identity;

		[Header("Weapon Accuracy")]
		public float Scatter = 10.0f;

		public float ScatterPower = 1.0f;

		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponSuperMachinegun; }
		}

		protected override void Update()
		{
			base.Update();
			if (!IsFiring)
			{
				scatterAngle = Mathf.Lerp(scatterAngle, 0.0f, Time.deltaTime);
				scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
				transform.localRotation = scatterRotation;
			}
		}

		protected override void DoShot()
		{
			scatterAngle += scatterDirection*ScatterPower;

			// Example: with Scatter 10 and ScatterPower 1, the angle climbs to 11, flips, falls to
			// -11 and flips again.
			if (Mathf.Abs(scatterAngle) > Scatter)
				scatterDirection = -scatterDirection;

			scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle*Mathf.Deg2Rad);
			transform.localRotation = scatterRotation;

			GetBullet(BulletSpawnOffset);
		}
	}
}
