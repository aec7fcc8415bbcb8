/*
 * Tilts the rifle by a random angle of up to Scatter degrees on each shot, then eases the tilt
 * back to zero while it is not firing.
 */
using UnityEngine;

namespace Altevel
{
    public class AssaultRifle : WeaponComponent
    {
        public override TypeOfWeapon WeaponType
        {
            get { return TypeOfWeapon._WeaponRifle; }
        }

        [Header("Weapon Accuracy")]
        public float Scatter = 2;
        private float scatterAngle = 0;
        private Quaternion scatterRotation = Quaternion.identity;

        protected override void Update()
        {
            base.Update();
            if (!IsFiring)
            {
                // Lerping with deltaTime as the factor removes roughly that fraction each frame;
                // at 60 fps a 2 degree tilt shrinks by about 0.033 degrees in one frame.
                scatterAngle = Mathf.Lerp(scatterAngle, 0, Time.deltaTime);
                scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle*Mathf.Deg2Rad);
                transform.localRotation = scatterRotation;
            }
        }

        protected override void DoShot()
        {
            // With Scatter 2 the angle falls anywhere from -2 to +2 degrees, and it is converted
            // to radians for the quaternion.
            scatterAngle = Random.Range(-Scatter, +Scatter);
            scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
            transform.localRotation = scatterRotation;
            
            GetBullet(BulletSpawnOffset);
        }
    }
}
