/*
 * The simplest weapon: each shot takes a single bullet from GetBullet with no extra scatter.
 */
using UnityEngine;
public class Gun : WeaponComponent
{
    public override TypeOfWeapon WeaponType
    {
        get { return global::TypeOfWeapon.Gun; }
    }

    protected override void DoShot()
    {
        GetBullet();
    }
}
