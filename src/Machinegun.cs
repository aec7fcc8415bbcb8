/*
 * A weapon whose aim sweeps back and forth. Each shot moves the angle by ScatterPower degrees and
 * reverses direction once it passes ±Scatter. While not firing, the angle eases back to zero.
 */
using UnityEngine;
public class Machinegun : WeaponComponent
{
    private float scatterAngle = 0;
    private float scatterDirection = 1.0f;

    [Header("Weapon Accuracy")]
    public float Scatter = 10;
    public float ScatterPower = 1.0f;
    private Quaternion scatterRotation = Quaternion.identity;

    public override TypeOfWeapon WeaponType
    {
        get { return global::TypeOfWeapon.Machinegun; }
    }

    protected override void Update()
    {
        base.Update();

        if (IsFiring == false)
        {
            scatterAngle = Mathf.Lerp(scatterAngle, 0, Time.deltaTime);
            scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
            transform.localRotation = scatterRotation;
        }
    }

    protected override void DoShot()
    {
        scatterAngle += scatterDirection * ScatterPower;
        // The direction flips only after the limit is passed. With Scatter 10 and ScatterPower 1
        // the angle runs 1 up to 11, then back down through 10 and 9 to -11.
        if (Mathf.Abs(scatterAngle) > Scatter)
        {
            scatterDirection = -scatterDirection;
        }
        scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
        transform.localRotation = scatterRotation;
        GetBullet();
    }
}
