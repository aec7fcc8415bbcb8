/*
 * The base class for all weapons. While IsFiring is set, Update fires every 1/CurrentFireRate
 * seconds unless a reload is running. Shoot runs the subclass's DoShot, spends a round and reloads
 * on empty. GetBullet loads a pooled copy of OriginalBullet with current damage, lifetime, speed
 * and flags. The current stats are the base values combined with the player's stats through
 * UpdateParameters, which the Bonuses setter also calls.
 */
using System.Collections;
using System.Collections.Generic;
using Altevel;
using UnityEngine;
using ObjectsPool;

[Balance("Weapon")]
public abstract class WeaponComponent : MonoBehaviour
{
    [Header("Initial Weapon Parameters")]
    public float Damage = 1;
    public float FireRate = 1;
    public int AmmoCount = 10;
    [HideInInspector]
    public LimitedI Ammo = new LimitedI(0, 10, 10);
    public BulletComponent OriginalBullet;
    public float ReloadTime = 1.0f;
    private List<IBonus> bonuses = new List<IBonus>();
    private List<StatModifier> statModifiers = new List<StatModifier>();

    public bool IsFiring;
    /// <summary>
    /// Seconds that IsFireAnimationPlaying stays true after a shot.
    /// </summary>
    public float FireAnimationPlayTime = 0.1f;

    [Header("Bullet Parameters")]
    public int PrealocatedBulletsCount = 32;
    public float BulletSpeed = 10;
    public float BulletRadius = 0.1f;
    public float BulletTTL = 2;
    public Vector3 BulletSpawnOffset;
    /// <summary>
    /// Pellets per shot; only the shotguns read it.
    /// </summary>
    public int BulletsPerShoot = 5;

    /// <summary>
    /// A perk the player gets while holding this weapon (a stat penalty); null for none.
    /// </summary>
    public Perk WeaponAntibonus;
    protected Animator weaponAnimator;

    public abstract TypeOfWeapon WeaponType { get; }

    protected abstract void DoShot();

    public event TypedEventHandler<WeaponComponent, BulletComponent> BulletShooted;

    public event TypedEventHandler<WeaponComponent, float> ReloadStarted;

    public event TypedEventHandler<WeaponComponent> ReloadEnded;

    /// <summary>
    /// These stay 0 until UpdateParameters runs. A zero CurrentFireRate gives an infinite fire
    /// interval, so Bonuses or UpdateParameters must run before the weapon can fire.
    /// </summary>
    public float CurrentDamage { get; private set; }
    public float CurrentFireRate { get; private set; }
    public float CurrentReloadTime { get; private set; }
    public List<IBonus> Bonuses 
    {
        get
        {
            return bonuses;
        }
        set
        {
            bonuses = value;
            // Rebuilds statModifiers from the new list. A damage StatModifier that is not an IPerk
            // marks bullets boosted, and a PenetratingBullets bonus marks them penetrating. The
            // final UpdateParameters call then sets both flags from the player, so the player's
            // values remain.
            statModifiers.Clear();
            IsBulletsPenetrating = false;
            IsBulletsBoosted = false;
            foreach (var bonus in bonuses)
            {
                var potentialStatMod = bonus as StatModifier;
                if (potentialStatMod != null)
                {
                    statModifiers.Add(potentialStatMod);
                    if (IsBulletsBoosted == false)
                        IsBulletsBoosted = (potentialStatMod.Stat == TypeOfStat.Damage) && !(potentialStatMod is IPerk);
                }

                if (IsBulletsPenetrating == false)
                    IsBulletsPenetrating = (bonus as PenetratingBullets) != null;

            }
            UpdateParameters();
        }
    }

    /// <summary>
    /// Re-reads the player's Damage, FireRate, ReloadSpeed and Ammo stats and bullet flags.
    /// </summary>
    public void UpdateParameters()
    {
        var player = Singleton<Player>.Instance;
        IsBulletsPenetrating = player.IsBulletsPenetrating;
        IsBulletsBoosted = player.IsBulletsBoosted;
        CurrentDamage = Damage * player.Damage.Amount;
        CurrentFireRate = FireRate * player.FireRate.Amount;
        // Reload time is divided by ReloadSpeed, so 1 s at speed 2 becomes 0.5 s.
        CurrentReloadTime = ReloadTime / player.ReloadSpeed.Amount;

        // The cast truncates: AmmoCount 10 with an ammo stat of 1.55 gives 15. Raising Max from 10
        // to 15 also adds the 5 to the current ammo, so 7 becomes 12; a smaller maximum leaves
        // Value untouched.
        var newAmmoCount = (int)(AmmoCount * player.Ammo.Amount);
        var ammoDiff = newAmmoCount - Ammo.Max;
        Ammo.Max = newAmmoCount;
        if (ammoDiff > 0)
        {
            Ammo.Value += ammoDiff;
        }
    }

    /// <summary>
    /// The weapon data sets the fire rate and reload time.
    /// </summary>
    public void Setup(WeaponInfo data)
    {
        FireRate = data.FireRate;
        ReloadTime = data.ReloadTime;
    }

    /// <summary>
    /// Stops a running reload and a pending delayed shot, for a weapon going back to the Arsenal.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
        CancelInvoke();
        IsReloading = false;
    }
    public bool IsReloading { get; private set; }

    public bool IsFireAnimationPlaying { get; set; }
    public float NextFireTime { get; protected set; }
    public float LastFireTime { get; protected set; }
    public bool IsBulletsPenetrating { get; private set; }
    public bool IsBulletsBoosted { get; private set; }

    protected virtual void Awake()
    {
        Ammo.Max = AmmoCount;
        Ammo.Value = AmmoCount;
        weaponAnimator = GetComponent<Animator>();
        AllocateBulletPool(PrealocatedBulletsCount);
    }

    protected virtual void Update()
    {
        var time = Time.time;
        if (time > LastFireTime + FireAnimationPlayTime)
        {
            IsFireAnimationPlaying = false;
        }
        if (IsFiring && time > NextFireTime && !IsReloading)
        {
            LastFireTime = time;
            // At FireRate 1 and a player fire-rate stat of 2, shots come every 0.5 s. Update fires
            // at most once per frame, so the frame rate caps the fire rate.
            var fireRateTime = 1.0f / CurrentFireRate;
            NextFireTime = time + fireRateTime;
            IsFireAnimationPlaying = true;
            Shoot();
        }
    }

    /// <summary>
    /// A reload that deactivation cut short starts again, so an empty weapon does not fire.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (Ammo.IsValueMinimal())
        {
            Reload();
        }
    }

    /// <summary>
    /// Subscribers are dropped so a returned weapon never notifies old listeners. Unity stops the
    /// reload coroutine on deactivation, so IsReloading is cleared here and OnEnable reloads again.
    /// </summary>
    protected virtual void OnDisable()
    {
        IsFiring = false;
        IsReloading = false;
        BulletShooted = null;
        ReloadStarted = null;
        ReloadEnded = null;
    }

    private IEnumerator ReloadCoroutime()
    {
        // The duration is read once, so stat changes during a reload have no effect. With a zero
        // or negative time nothing yields, and the reload finishes inside the StartCoroutine call.
        var reloadTime = CurrentReloadTime;

        OnReloadStarted(reloadTime);
        if (reloadTime > 0)
            yield return new WaitForSeconds(reloadTime);
        Ammo.Value = Ammo.Max;
        IsReloading = false;
        OnReloadEnded();
    }

    public void Shoot()
    {
        if (IsReloading)
        {
            return;
        }
        DoShot();
        // The round is spent right after DoShot, so a delayed shot such as the bazooka's is paid
        // for when it is scheduled.
        Ammo.Value--;
        if (Ammo.IsValueMinimal())
        {
            Reload();
        }
    }

    protected BulletComponent GetBullet(Vector3 offset)
    {
        var weaponTranform = this.transform;
        // The offset is in the weapon's local space.
        var bulletPosition = weaponTranform.TransformPoint(offset);
        var bulletRotation = weaponTranform.rotation;
        // Bullets are turned 180 degrees about z from the weapon, and their velocity follows the
        // up vector of that turned rotation.
        bulletRotation = Quaternion.Euler(0f, 0f, 180) * bulletRotation;
        var bulletVelocity = QuaternionExt.Quaternion2DGetUp(ref bulletRotation);

        var bullet = ObjectPool.GetComponent<BulletComponent>(OriginalBullet, bulletPosition, bulletRotation, true, true);
        bullet.BulletAnimator.SetInteger("WeaponID", (int)WeaponType);
        bullet.Damage = CurrentDamage;
        bullet.TTL = BulletTTL;
        bullet.Body.position = bulletPosition;
        bullet.Velocity = bulletVelocity * BulletSpeed;
        bullet.IsPenetrating = IsBulletsPenetrating;
        bullet.IsBoosted = IsBulletsBoosted;
        // The colour is chosen after the flags are copied, and BulletShooted fires last, so
        // listeners see a fully set bullet.
        Singleton<BulletsColorManager>.Instance.ModifyBulletColor(ref bullet);
        OnBulletShooted(bullet);
        return bullet;
    }

    public void Reload()
    {
        if (IsReloading)
        {
            return;
        }

        // Setting the flag first stops Update and Shoot from firing at once and makes a second
        // Reload call return early.
        IsReloading = true;
        StopCoroutine(ReloadCoroutime());
        StartCoroutine(ReloadCoroutime());
    }

    protected void AllocateBulletPool(int size)
    {
        ObjectPool.CreatePool(OriginalBullet, size);
    }

    protected virtual void OnBulletShooted(BulletComponent args)
    {
        // Copying the event to a local keeps the null check and the call on the same delegate.
        var handler = BulletShooted;
        if (handler != null) handler(this, args);
    }

    protected virtual void OnReloadStarted(float args)
    {
        var handler = ReloadStarted;
        if (handler != null) handler(this, args);
    }

    protected virtual void OnReloadEnded()
    {
        var handler = ReloadEnded;
        if (handler != null) handler(this);
    }
} 
