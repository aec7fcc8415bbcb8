/*
 * A weapon that fires one explosive bullet per shot and kicks the camera back opposite the shot
 * direction. While the player's bullets are penetrating, the projectile is drawn 1.5 times larger
 * and its blast radius grows by the same factor. The player object and the follower camera are
 * found once by a scene search and then cached.
 */
using UnityEngine;

namespace Altevel
{
	public class Cannon : WeaponComponent
	{
		private GameObject player;
		private CameraFollower2D mainCamera;
		public float kickBackDistance = 1f;
		
		public override TypeOfWeapon WeaponType
		{
			get { return TypeOfWeapon._WeaponCannon; }
		}

		public GameObject Player
		{
			get
			{
				if (player == null)
					player = FindObjectOfType<Player>().gameObject;
				return player;
			}
		}

		protected override void DoShot()
		{
			CannonBullet cannonBullet = (CannonBullet) GetBullet(BulletSpawnOffset);
			Quaternion rotation = cannonBullet.transform.rotation * Quaternion.Euler(0, 0, 180);
			Vector2 direction = QuaternionExt.Quaternion2DGetUp(ref rotation);
			if (Singleton<Player>.Instance.IsBulletsPenetrating)
			{
				cannonBullet.transform.localScale = Vector3.one*1.5f;
				cannonBullet.Radius *= 1.5f;
			}
			else
				cannonBullet.transform.localScale = Vector3.one;

			StartCoroutine(MainCamera.KickCameraBack(direction * kickBackDistance));
		}
		
		public CameraFollower2D MainCamera
		{
			get
			{
				if (mainCamera == null)
				{
					mainCamera = FindObjectOfType<CameraFollower2D>();
				}
				return mainCamera;
			}
		}
	}
}
