/*
 * A missile that explodes on any trigger hit, damaging every Mobs collider within Radius. It then
 * stops, plays its damage animation and goes back to the object pool after DestroyDelay. Awake
 * records the emission rate and Radius, and OnEnable restores both on each reuse.
 */
using UnityEngine;

public class BazookaMissileComponent : BulletComponent
{
    public float DestroyDelay = 1.0f;
    public float Radius = 1;
    private float initialRadius;
    private int mobLayer;
    public ParticleSystem SmokeParticleSystem;
    private float rate;

    public void Awake()
    {
        mobLayer = LayerMask.NameToLayer("Mobs");
        rate = SmokeParticleSystem.emissionRate;
        initialRadius = Radius;
        SmokeParticleSystem.emissionRate = 0;
    }

    protected virtual void OnEnable()
    {
        Radius = initialRadius;
        SmokeParticleSystem.emissionRate = rate;
    }

    /// <summary>
    /// This override does not call the base, so hitting an obstacle also explodes the missile.
    /// </summary>
    protected override void BulletHitLogic(Collider2D collision)
    {
        BulletAnimator.SetBool("isDamage", true);
        BulletCollider.enabled = false;
        Explode();
        Velocity = Vector2.zero;
        Invoke("Deinitialize", DestroyDelay);
        SmokeParticleSystem.emissionRate = 0;
    }

    private void Explode()
    {
        var hitObjects = Physics2D.OverlapCircleAll(this.transform.position, Radius, 1 << mobLayer);

        foreach (var collider2d in hitObjects)
        {
            var target = collider2d.GetComponent<MobComponent>();
            DoDamage(target);
            if (!target.IsAlive)
            {
                // Explode runs before Velocity is zeroed, so killed mobs turn to face against the
                // flight direction.
                target.transform.up = -Velocity;
            }
        }
    }

    public void Deinitialize()
    {
        BulletAnimator.SetBool("isDamage", false);
        BulletCollider.enabled = true;
        ObjectsPool.ObjectPool.ReturnComponent<BazookaMissileComponent>(this, false);
    }
}
