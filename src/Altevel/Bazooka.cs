/*
 * Fires missiles after a MissilePrepareTime delay, enlarging them and their blast radius when the
 * player has penetrating bullets.
 */
using UnityEngine;

namespace Altevel
{
    public class Bazooka : WeaponComponent
    {
        [Header("Missile Parameters")]
        public float MissilePrepareTime = 0;

        public override TypeOfWeapon WeaponType
        {
            get { return TypeOfWeapon._WeaponBazooka; }
        }

        protected override void DoShot()
        {
            // Invoke calls DelayedShoot by name, so renaming that method breaks the shot.
            Invoke("DelayedShoot", MissilePrepareTime);
        }

        private void DelayedShoot() 
        {
            // Skips the shot if the weapon was deactivated during the delay.
            if (!gameObject.activeSelf)
            {
                return;
            }
            var bullet = (BazookaMissileComponent) GetBullet(BulletSpawnOffset);
            if (Singleton<Player>.Instance.IsBulletsPenetrating)
            {
                // Penetration makes both the visible size and Radius 1.5 times larger.
                bullet.transform.localScale = Vector3.one * 1.5f;
                bullet.Radius *= 1.5f;
            }
            else
            {
                bullet.transform.localScale = Vector3.one;
            }
        }
    }
}
