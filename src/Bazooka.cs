/*
 * Fires missiles after a delay. DoShot only schedules DelayedShoot, while Shoot in the base class
 * spends the round at once.
 */
using UnityEngine;

public class Bazooka : WeaponComponent
{
    [Header("Missile Parameters")]
    public float MissilePrepareTime;

    public override TypeOfWeapon WeaponType
    {
        get { return global::TypeOfWeapon.Bazooka; }
    }

    protected override void DoShot()
    {
        Invoke("DelayedShoot", MissilePrepareTime);
    }

    private void DelayedShoot()
    {
        // A weapon returned to the arsenal in the meantime is inactive, so no missile is spawned.
        if (!gameObject.activeSelf)
        {
            return;
        }
        var bullet = (BazookaMissileComponent)GetBullet();
        if (IsBulletsPenetrating)
        {
            bullet.transform.localScale = Vector3.one * 1.5f;
            bullet.Radius *= 1.5f;
        }
        else
        {
            bullet.transform.localScale = Vector3.one;
        }
    }
}
