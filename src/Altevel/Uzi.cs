/*
 * Fires from two gun transforms at once. Each shot gives the left and right guns independent
 * random local angles within Scatter degrees, then spawns one bullet at the spawn offset and one
 * at its x-mirror. Each bullet then takes its rotation and velocity from its own gun, with the
 * bullet at the unmirrored offset following the right gun. While not firing, Update eases both
 * angles back to zero independently.
 */
using UnityEngine;

namespace Altevel
{
	public class Uzi : WeaponComponent
	{
		private float scatterAngleLeft = 0.0f;
		private float scatterAngleRight = 0.0f;

		[Header("Weapon Accuracy")]
		public float Scatter = 2.0f;
		[Header("Guns Pair")]
		public Transform leftGun;
		public Transform rightGun;

		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponUzi; }
		}

		protected override void Update()
		{
			base.Update();
			if (!IsFiring)
			{
				scatterAngleLeft = Mathf.Lerp(scatterAngleLeft, 0.0f, Time.deltaTime);
				leftGun.localRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngleLeft * Mathf.Deg2Rad);
				scatterAngleRight = Mathf.Lerp(scatterAngleRight, 0.0f, Time.deltaTime);
				rightGun.localRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngleRight * Mathf.Deg2Rad);
			}
		}

		protected override void DoShot()
		{
			scatterAngleLeft = UnityEngine.Random.Range(-Scatter, Scatter);
			leftGun.localRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngleLeft * Mathf.Deg2Rad);

			scatterAngleRight = UnityEngine.Random.Range(-Scatter, Scatter);
			rightGun.localRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngleRight * Mathf.Deg2Rad);

			BulletComponent rightBullet = GetBullet(BulletSpawnOffset);
			Vector3 secondBulletOffset = new Vector3(-BulletSpawnOffset.x, BulletSpawnOffset.y, 0);
			BulletComponent leftBullet = GetBullet(secondBulletOffset);
			// The 180 degree turn makes each bullet fly along its gun's down vector, matching the
			// extra half turn the cannon applies to its shot direction.
			Quaternion rotation = rightGun.rotation * Quaternion.Euler(0, 0, 180);
			Vector2 direction = QuaternionExt.Quaternion2DGetUp(ref rotation);
			rightBullet.Velocity = BulletSpeed * direction;
			rightBullet.transform.rotation = rightGun.rotation * Quaternion.Euler(0, 0, 180);
			rotation = leftGun.rotation * Quaternion.Euler(0, 0, 180);
			direction = QuaternionExt.Quaternion2DGetUp(ref rotation);
			leftBullet.Velocity = BulletSpeed * direction;
			leftBullet.transform.rotation = leftGun.rotation * Quaternion.Euler(0, 0, 180);
		}
	}
}
