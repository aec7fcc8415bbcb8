/*
 * A pooled projectile. Weapons set its damage, lifetime, velocity and flags. Update counts TTL
 * down and deactivates the bullet at zero, and a trigger contact damages a MobComponent through
 * DoDamage. DoDamage lets DamageDealing handlers change the amount before the receiver sees it,
 * then reports the final amount through DamageDone. Subclasses change what a hit does by
 * overriding BulletHitLogic.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class BulletComponent : MonoBehaviour, IDamageDealer, IMonoInterface
{
    private Rigidbody2D body;
    public Rigidbody2D Body
    {
        // Each accessor caches its component in the backing field through GetOrAddComponent.
        get { return this.GetOrAddComponent(ref body); }
    }

    private Collider2D bulletCollider;
    public Collider2D BulletCollider
    {
        get { return this.GetOrAddComponent(ref bulletCollider); }
    }

    private Animator bulletAnimator;
    public Animator BulletAnimator
    {
        get { return this.GetOrAddComponent(ref bulletAnimator); }
    }

    private SpriteRenderer bulletRenderer;
    public SpriteRenderer BulletRenderer
    {
        get { return this.GetOrAddComponent(ref bulletRenderer); }
    }

    private Vector2 velocity;

    public Vector2 Velocity
    {
        get
        {
            return velocity;
        }
        set
        {
            velocity = value;
            // The value is also kept in the field, so reads return the last assigned velocity, not
            // the Rigidbody2D's current one.
            Body.velocity = value;
        }
    }

    private static int obstaclesLayer = -1;
    public static int ObstaclesLayer
    {
        get 
        {
            // -1 means "not looked up yet". NameToLayer also returns -1 for an unknown layer name,
            // and then the lookup runs again on every read.
            if (obstaclesLayer == -1)
            {
                obstaclesLayer = LayerMask.NameToLayer("Obstacles");
            }
            return obstaclesLayer;
        }
    }

    [HideInInspector]
    public bool IsPenetrating;

    [HideInInspector]
    public bool IsBoosted;

    private Color32 overlayColor;
    public Color32 OverlayColor
    {
        get
        {
            return overlayColor;
        }
        set
        {
            // Skips the renderer write when IsSameColor reports the colour unchanged.
            if (value.IsSameColor(ref overlayColor))
            {
                return;
            }
            overlayColor = value;
            BulletRenderer.color = overlayColor;
        }
    }

    [HideInInspector]
    public float Damage = 10;

    [HideInInspector]
    public float TTL = 1;

    private void OnDisable()
    {
        BulletRenderer.sprite = null;
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        TTL -= dt;
        if (TTL <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        BulletHitLogic(collision);
    }

    protected virtual void BulletHitLogic(Collider2D collision)
    {
        // An obstacle ends the bullet whether or not it penetrates.
        if (collision.gameObject.layer == ObstaclesLayer)
        {
            gameObject.SetActive(false);
            return;
        }

        var target = collision.GetComponent<MobComponent>();
        // A mob that is already dead is passed through: it takes no damage and does not use up a
        // non-penetrating bullet.
        if (!target.IsAlive)
        {
            return;
        }

        DoDamage(target);
        if (!target.IsAlive)
        {
            // A mob killed by this bullet turns to face against the bullet's travel; for example,
            // a bullet moving at (1,0) leaves the mob's up vector pointing left.
            target.transform.up = -Velocity;
        }

        if (!IsPenetrating)
        {
            gameObject.SetActive(false);
        }
    }

    public void DoDamage(IDamageReceiver damageReceiver)
    {
        var modifiedDamage = Damage;
        OnDamageDealing(Damage, ref modifiedDamage);
        damageReceiver.ReceiveDamage(this, ref modifiedDamage);
        OnDamageDone(damageReceiver, modifiedDamage);
    }

    GameObject IMonoInterface.gameObject
    {
        get
        {
            return this.gameObject;
        }
    }

    public event ValueModifierEventHandler DamageDealing;

    protected virtual void OnDamageDealing(float originalvalue, ref float modifiedvalue)
    {
        var handler = DamageDealing;
        if (handler != null) handler(this, originalvalue, ref modifiedvalue);
    }

    public event TypedEventHandler<IDamageDealer, IDamageReceiver, float> DamageDone;

    protected virtual void OnDamageDone(IDamageReceiver args0, float args1)
    {
        var handler = DamageDone;
        if (handler != null) handler(this, args0, args1);
    }
}
