/*
 * A rifle that tilts itself by a fresh random angle within ±Scatter degrees before each bullet,
 * then eases back to straight while not firing.
 */
using UnityEngine;

public class AssaultRifle : WeaponComponent
{
    private float scatterAngle = 0;

    [Header("Weapon Accuracy")]
    public float Scatter = 2;
    private Quaternion scatterRotation = Quaternion.identity;

    public override TypeOfWeapon WeaponType
    {
        get { return global::TypeOfWeapon.AssaultRifle; }
    }

    protected override void Update()
    {
        base.Update();

        if (IsFiring == false)
        {
            // Using deltaTime as the lerp factor removes about that fraction of the angle per
            // frame; at 60 fps roughly 1.7% goes each frame.
            scatterAngle = Mathf.Lerp(scatterAngle, 0, Time.deltaTime);
            scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
            transform.localRotation = scatterRotation;
        }
    }

    protected override void DoShot()
    {
        scatterAngle = Random.Range(-Scatter, Scatter);
        scatterRotation = QuaternionExt.Quaternion2DFromRotation(scatterAngle * Mathf.Deg2Rad);
        transform.localRotation = scatterRotation;
        GetBullet();
    }
}
