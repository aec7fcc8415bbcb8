/*
 * Fires alternately from two offsets, starting with leftShoot, and tells the animator which side
 * fired through its Swap flag.
 */
using UnityEngine;

namespace Altevel
{
    public class Browning : WeaponComponent
    {
        public override TypeOfWeapon WeaponType
        {
            get { return TypeOfWeapon._WeaponBrowning; }
        }

        public Vector3 rightShoot;
        public Vector3 leftShoot;
        private bool swap = false;

        protected override void DoShot()
        {
            // The flag is set before it flips, so it matches the offset used for this shot.
            weaponAnimator.SetBool("Swap", swap);
            if (swap)
            {
                GetBullet(rightShoot);
            }
            else
            {
                GetBullet(leftShoot);
            }
            swap = !swap;
        }
    }
}
