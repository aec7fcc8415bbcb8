/*
 * Fires a fan of BulletsPerShoot pellets per shot, each rotated off the aim and given a slightly
 * random speed.
 */
using UnityEngine;
public class Shotgun : WeaponComponent
{
    [Header("Weapon Accuracy")]
    public float Scatter = 15;
    public int BulletsPerShoot = 5;

    public override TypeOfWeapon WeaponType
    {
        get { return global::TypeOfWeapon.Shotgun; }
    }

    protected override void DoShot()
    {
        // The fan step is Scatter/BulletsPerShoot. With 15 and 5 the step is 3°, giving offsets
        // -6, -3, 0, 3 and 6, centred on the aim.
        var scatterAnglePerBullet = Scatter / BulletsPerShoot;
        for (int i = 0; i < BulletsPerShoot; i++)
        {
            var bullet = GetBullet();
            if (bullet == null)
            {
                // Stops the fan early if GetBullet returns null.
                break;
            }

            var scatterAngle = (i - (BulletsPerShoot - 1) / 2.0f) * scatterAnglePerBullet;
            // The jitter scales with BulletsPerShoot/Scatter; with 5 and 15 it is at most ±0.067
            // degrees.
            var randomness = BulletsPerShoot / Scatter * Random.Range(-0.2f, 0.2f);

            scatterAngle += randomness;

            var newRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);

            var weaponRotation = bullet.transform.rotation;
            // The fan angle is applied on top of the rotation GetBullet gave the pellet. The
            // velocity GetBullet set is replaced by one along the new up vector, scaled by
            // BulletSpeed and a factor between 0.9 and 1.1.
            newRotation *= weaponRotation;
            bullet.transform.rotation = newRotation;

            Vector2 velocity = QuaternionExt.Quaternion2DGetUp(ref newRotation);
            var rand = Random.Range(0.9f, 1.1f);
            bullet.Velocity = velocity * BulletSpeed * rand;
        }
    }
}
