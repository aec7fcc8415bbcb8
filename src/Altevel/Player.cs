/*
 * Drives the player character: it holds the stat parameters, the equipped weapon, and the pickups,
 * perks and bonuses the player carries, and it republishes weapon, damage, heal and death activity
 * as its own events. Awake collects the eight stats into one list. UpdateModificatedParameters
 * re-applies every StatModifier to that list whenever a modifier is added or removed. Pick and
 * Remove route any IPlayerActivatable through the stat, perk, bonus and bullet-flag handlers, then
 * let the weapon refresh its parameters. SetWeapon exchanges weapons with the Arsenal and moves
 * event subscriptions and firing state to the new one. ReceiveDamage lowers health and raises
 * Killed, while Die, called from outside, carries out the death handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    public class Player : Singleton<Player>, IDamageReceiver, IHealReceiver, IKillable, IMonoInterface
    {
        public PlayerInput InputController;

        [HideInInspector]
        public Transform RotatableGraphics;

        private Rigidbody2D body;
        /// <summary>
        /// Resolved by GetComponent on first read and then cached. ReferenceEquals tests the plain
        /// C# reference, so the lookup runs only while the field is unassigned.
        /// </summary>
        public Rigidbody2D Body
        {
            get
            {
                if (ReferenceEquals(body, null))
                {
                    body = GetComponent<Rigidbody2D>();
                }
                return body;
            }
        }

        private CircleCollider2D playerCollider;
        /// <summary>
        /// Cached the same way as Body.
        /// </summary>
        public CircleCollider2D PlayerCollider
        {
            get
            {
                if (ReferenceEquals(playerCollider, null))
                {
                    playerCollider = GetComponent<CircleCollider2D>();
                }
                return playerCollider;
            }
        }

        private WeaponComponent weapon;
        /// <summary>
        /// Assigning goes through SetWeapon, so the Arsenal exchange and event rewiring happen too.
        /// The getter returns whatever SetWeapon last stored.
        /// </summary>
        public WeaponComponent Weapon
        {
            get
            {
                return weapon;
            }
            set
            {
                SetWeapon(value);
            }
        }

        AutoTargeter autotargeter;
        public AutoTargeter Autotargeter
        {
            get { return this.GetComponent(ref autotargeter); }
        }

        public bool IsAutotargetingEnabled
        {
            get { return Autotargeter.enabled; }
        }

        public ESkinType PlayerSkin
        {
            get { return Singleton<AmSettings>.Instance.Skin; }
        }
        
        /// <summary>
        /// Perk carried by the current weapon. SetWeapon activates it on equip and drops it from
        /// Perks when a weapon without one is equipped.
        /// </summary>
        private Perk weaponAntibonus;

        public SkinComponent SkinComp;

        /// <summary>
        /// Last dealer seen by ReceiveDamage. Die reads it to choose the sorting layer for the dead
        /// body.
        /// </summary>
        private IDamageDealer killer;

        /// <summary>
        /// Active modifiers, applied to every stat in parameters. Pick and Remove keep it free of
        /// duplicates.
        /// </summary>
        public List<StatModifier> StatModifiers = new List<StatModifier>();

        #region Input fields
        public bool IsWeaponLocked;
        #endregion

        #region Balance parameters
        public bool IsInvulnerable;

        [HideInInspector]
        public Animator weaponAC;
        [HideInInspector]
        public Animator playerAC;
        /// <summary>
        /// Animator speed: body speed divided by the default Speed, recomputed each frame in
        /// Update.
        /// </summary>
        private float speedAC;
        public float LegsRpm = 48;

        [Header("Player Parameters")]
        [BalanceMonitor.V1.Balance("Player stats")]
        public ParameterF Speed = new ParameterF(TypeOfStat.Speed, 3);

        public ChangableParameterF Health = new ChangableParameterF(TypeOfStat.Health, 100);
        
        [BalanceMonitor.V1.Balance("Player stats")]
        public ParameterF Defence = new ParameterF(TypeOfStat.Defence, 100);
        
        public ParameterF Damage = new ParameterF(TypeOfStat.Damage, 1);
        
        public ParameterF FireRate = new ParameterF(TypeOfStat.FireRate, 1);
        
        public ParameterF ReloadSpeed = new ParameterF(TypeOfStat.ReloadSpeed, 1);
        
        public ParameterF Ammo = new ParameterF(TypeOfStat.Ammo, 1);
        
        public ParameterF Fortune = new ParameterF(TypeOfStat.Fortune, 1);

        /// <summary>
        /// The handlers for the equipped weapon's events. SetWeapon subscribes and unsubscribes
        /// them, so only the current weapon reports through Player's own events.
        /// </summary>
        void Weapon_ReloadEnded(WeaponComponent sender)
        {
            OnWeaponReloadEnded(sender);
        }

        void Weapon_ReloadStarted(WeaponComponent sender, float args)
        {
            OnWeaponReloadStarted(sender, args);
        }

        void Weapon_BulletShooted(WeaponComponent sender, BulletComponent args)
        {
            OnWeaponShooted(sender, args);
        }

        public List<Parameter<float>> Parameters { get { return parameters; } }
        /// <summary>
        /// Filled once in Awake with every stat field. UpdateModificatedParameters walks it to
        /// re-apply modifiers.
        /// </summary>
        readonly List<Parameter<float>> parameters = new List<Parameter<float>>();
        #endregion
        #region Interfaces
        public bool IsAlive
        {
            get
            {
                return Health.CurrentValue > 0;
            }
        }
        public float GetMaxHealth()
        {
            return Health.Amount;
        }

        public bool IsBulletsPenetrating { get; private set; }
        public bool IsBulletsBoosted { get; private set; }

        /// <summary>
        /// While IsWeaponLocked is set, any assignment forces the weapon to stop firing, so setting
        /// true has no effect.
        /// </summary>
        public bool IsWeaponFiring
        {
            get
            {
                return Weapon.IsFiring;
            }
            set
            {
                if (IsWeaponLocked)
                {
                    Weapon.IsFiring = false;
                    return;
                }
                Weapon.IsFiring = value;
            }
        }

        public bool IsWeaponReloading
        {
            get
            {
                return Weapon.IsReloading;
            }
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();
            // Must run before Start, because the UpdateModificatedParameters call there would
            // otherwise find an empty list.
            CollectParameters();
            InputController = GetComponent<PlayerInput>();
            SkinManager.Instance.ActivateSkin(PlayerSkin);
        }

        protected virtual void Start()
        {
            PlayerCollider.enabled = true;
            Health.Reset();
            Speed.Reset();
            // Applies any modifiers already collected to the freshly reset stats.
            UpdateModificatedParameters();
            // Vector2.up is (0, 1), so the graphics start out facing up.
            SetView(Vector2.up.x, Vector2.up.y);
        }

        private void CollectParameters()
        {
            parameters.Add(Speed);
            parameters.Add(Health);
            parameters.Add(Defence);
            parameters.Add(Damage);
            parameters.Add(FireRate);
            parameters.Add(ReloadSpeed);
            parameters.Add(Ammo);
            parameters.Add(Fortune);
        }

        protected virtual void Update()
        {
            // Normalised speed for the animator. For example, a velocity magnitude of 1.5 with a
            // default Speed of 3 gives 0.5, and values under 0.01 are snapped to 0. The lines
            // below read the weapon field directly, so a weapon must be set before the first
            // frame.
            speedAC = Math.Abs(Body.velocity.magnitude) / Speed.DefaultValue;
            if (speedAC < 0.01f)
                speedAC = 0;
            
            weaponAC.SetBool("isFiring", weapon.IsFireAnimationPlaying);
            playerAC.SetBool("isFiring", weapon.IsFireAnimationPlaying);
            playerAC.SetFloat("Speed", speedAC);
            // The numeric value of the weapon type selects the animation blend.
            playerAC.SetFloat("Blend", (float)Weapon.WeaponType);
        }

        public void SetRotatableGraphics(Transform obj)
        {
            RotatableGraphics = obj;
        }

        /// <summary>
        /// Records the pickup once, then hands it to every handler. One object can be a stat
        /// modifier, perk and bonus at the same time, and each handler ignores types it does not
        /// match. The weapon refreshes last so that it sees the updated stats.
        /// </summary>
        public void Pick(IPlayerActivatable somthing)
        {
            if (!Pickups.Contains(somthing))
            {
                Pickups.Add(somthing);
            }

            AddActivatableAsStatModifier(somthing as StatModifier);
            AddActivatableAsPerk(somthing);
            AddActivatableAsBonus(somthing);
            CheckBulletBonuses(somthing, true);

            Weapon.UpdateParameters();
        }

        /// <summary>
        /// Mirror of Pick: detaches the object from every role it holds and clears the bullet flags
        /// it set.
        /// </summary>
        public void Remove(IPlayerActivatable somthing)
        {
            Pickups.Remove(somthing);

            RemoveActivatableAsStatModifier(somthing);
            RemoveActivatableAsPerk(somthing);
            RemoveActivatableAsBonus(somthing);
            CheckBulletBonuses(somthing, false);

            Weapon.UpdateParameters();
        }

        public List<IPerk> Perks = new List<IPerk>();
        public List<IBonus> Bonuses = new List<IBonus>();
        public List<IPlayerActivatable> Pickups = new List<IPlayerActivatable>();

        private void AddActivatableAsPerk(IPlayerActivatable somthing)
        {
            IPerk perk = somthing as IPerk;
            if (perk == null)
                return;

            if(!Perks.Contains(perk))
            {
                Perks.Add(perk);
            }

            OnPerkPicked(perk);
        }

        private void AddActivatableAsBonus(IPlayerActivatable somthing)
        {
            IBonus bonus = somthing as IBonus;
            if (bonus == null)
                return;

            // Captured before adding, so BonusPicked can tell listeners whether this bonus was
            // already held, which means a repeat pick.
            bool contains = Bonuses.Contains(bonus);
            if (!Bonuses.Contains(bonus))
            {
                Bonuses.Add(bonus);
            }

            if (!IsBulletsPenetrating)
            {
                // The result of 'as' converts to true only when the bonus is a PenetratingBullets;
                // once the flag is true it is left alone here.
                IsBulletsPenetrating = bonus as PenetratingBullets;
            }

            OnBonusPicked(bonus, contains);
        }

        private void AddActivatableAsStatModifier(IPlayerActivatable somthing)
        {
            StatModifier statModifier = somthing as StatModifier;
            if (statModifier == null)
                return;

            // A modifier already present is not added twice, but the stats are still recomputed.
            if(!StatModifiers.Contains(statModifier))
            {
                StatModifiers.Add(statModifier);
            }

            UpdateModificatedParameters();
        }

        /// <summary>
        /// Sets the bullet flags from a single pickup. A PenetratingBullets sets penetration to
        /// isAdding. A damage StatModifier that is not a perk sets the boosted flag to isAdding.
        /// </summary>
        private void CheckBulletBonuses(IPlayerActivatable something, bool isAdding)
        {
            PenetratingBullets penetratingBonus = something as PenetratingBullets;
            if (penetratingBonus != null)
            {
                IsBulletsPenetrating = isAdding;
            }

            StatModifier statModifier = something as StatModifier;
            if (statModifier != null && statModifier.Stat == TypeOfStat.Damage && !(statModifier is IPerk))
            {
                IsBulletsBoosted = isAdding;
            }
        }

        private void RemoveActivatableAsPerk(IPlayerActivatable somthing)
        {
            IPerk perk = somthing as IPerk;
            if (perk == null)
                return;

            Perks.Remove(perk);
        }

        private void RemoveActivatableAsBonus(IPlayerActivatable somthing)
        {
            IBonus bonus = somthing as IBonus;
            if (bonus == null)
                return;

            bool success = Bonuses.Remove(bonus);
            if(success)
            {
                OnBonusRemoved(bonus);
            }
        }

        private void RemoveActivatableAsStatModifier(IPlayerActivatable somthing)
        {
            StatModifier statModifier = somthing as StatModifier;
            if (statModifier == null)
                return;

            // Stats are recomputed only when the modifier was actually held.
            bool success = StatModifiers.Remove(statModifier);
            if (success)
            {
                UpdateModificatedParameters();
            }
        }

        /// <summary>
        /// Passes each stat together with the full modifier list to StatModifier.Modify.
        /// </summary>
        private void UpdateModificatedParameters()
        {
            foreach (var param in parameters)
            {
                StatModifier.Modify(param, StatModifiers);
            }
        }


        /// <summary>
        /// Fetches the weapon from the Arsenal, then picks the left-hand sprite: the Uzi and the
        /// Browning show LeftHand1, and every other type shows LeftHand.
        /// </summary>
        public void SetWeapon(TypeOfWeapon weaponType)
        {
            SetWeapon(Arsenal.Instance.GetWeapon(weaponType));

            if (weaponType == TypeOfWeapon._WeaponUzi || weaponType == TypeOfWeapon._WeaponBrowning)
            {
                SkinComp.LeftHand.gameObject.SetActive(false);
                SkinComp.LeftHand1.gameObject.SetActive(true);
            }
            else
            {
                SkinComp.LeftHand.gameObject.SetActive(true);
                SkinComp.LeftHand1.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Three cases. The same instance only refills ammo. Another instance of the current type
        /// refills the held weapon's ammo and sends the new instance back to the Arsenal. Anything
        /// else replaces the weapon.
        /// </summary>
        public void SetWeapon(WeaponComponent value)
        {
            if(value == weapon)
            {
                weapon.Ammo.Value = weapon.Ammo.Max;
                return;
            }

            if (weapon != null && weapon.WeaponType == value.WeaponType)
            {
                weapon.Ammo.Value = weapon.Ammo.Max;
                Arsenal.Instance.ReturnWeapon(value);
                return;
            }

            bool wasFiring = false;
            if (weapon != null)
            {
                // Firing state carries over, so a held trigger keeps shooting after the switch. On
                // the first equip weapon is null and firing starts as false.
                wasFiring = IsWeaponFiring;

                // The old weapon is unsubscribed before it goes back to the Arsenal, so its events
                // stop reaching this player.
                weapon.BulletShooted -= Weapon_BulletShooted;
                weapon.ReloadStarted -= Weapon_ReloadStarted;
                weapon.ReloadEnded -= Weapon_ReloadEnded;
                Arsenal.Instance.ReturnWeapon(weapon);
            }
            weapon = value;
            weapon.BulletShooted += Weapon_BulletShooted;
            weapon.ReloadStarted += Weapon_ReloadStarted;
            weapon.ReloadEnded += Weapon_ReloadEnded;
            weapon.UpdateParameters();

            weapon.IsFiring = wasFiring;
            weapon.IsFireAnimationPlaying = wasFiring;

            Transform weaponTransform = weapon.transform;
            weaponTransform.localRotation = Quaternion.identity;

            weaponAC = weapon.GetComponent<Animator>();
            weaponAC.SetBool("isFiring", false);

            // If the new weapon has no antibonus, the previous weapon's antibonus is taken out of
            // Perks, although weaponAntibonus still points to it.
            if (value.WeaponAntibonus != null)
            {
                weaponAntibonus = value.WeaponAntibonus;
                weaponAntibonus.Activate(this);
            }
            else
            {
                RemoveActivatableAsPerk(weaponAntibonus);
            }

            OnWeaponSwitched(weapon);
        }

        /// <summary>
        /// amount is passed by reference. DamageReceiving listeners may change it, then Defence is
        /// subtracted and the result is clamped at 0, so the caller ends up with the damage
        /// actually applied. For example, 150 incoming with Defence 100 deals 50, and 80 incoming
        /// deals 0.
        /// </summary>
        public void ReceiveDamage(IDamageDealer dealer, ref float amount)
        {
            if (IsInvulnerable)
                return;

            float originalAmount = amount;
            OnDamageReceiving(originalAmount, ref amount);

            amount -= Defence.Amount;
            amount = Mathf.Max(amount, 0);

            Health.Add(-amount);
            OnDamageReceived(dealer, amount);

            // Remembered for Die. Killed is raised below once health is no longer above 0, but the
            // death effects wait until Die is called.
            killer = (MobDamageModule)dealer;
            if (IsAlive)
                return;

            OnKilled(dealer);
        }

        /// <summary>
        /// Stops movement, firing, collision and input before re-layering the body and raising
        /// Died.
        /// </summary>
        public void Die()
        {
            Body.velocity = Vector2.zero;
            IsWeaponFiring = false;
            PlayerCollider.enabled = false;
            InputController.enabled = false;

            SetupDeadPlayerLayer(killer);

            OnDied(killer);
        }

        /// <summary>
        /// Without a recorded killer, any MobDamageModule in the scene supplies the layer. The
        /// body's sprites take that mob's sorting layer with order -1, which places them beneath
        /// sprites of order 0 or higher in that layer.
        /// </summary>
        private void SetupDeadPlayerLayer(IDamageDealer killer)
        {
            if(killer == null)
            {
                killer = FindObjectOfType<MobDamageModule>();
            }

            int layerID = killer.gameObject.GetComponentInChildren<DrawLayerSorter>(true).SortingLayerID;
            SpriteRenderer[] deadBodyRenderers = RotatableGraphics.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var item in deadBodyRenderers)
            {
                item.sortingLayerID = layerID;
                item.sortingOrder = -1;
            }
        }

        /// <summary>
        /// HealReceived gets the real change in CurrentValue rather than amount. The two can differ
        /// when Health limits the value.
        /// </summary>
        public void ReceiveHeal(IHealer healer, ref float amount)
        {
            float originalAmount = amount;
            OnHealReceiving(originalAmount, ref amount);

            float curVal = Health.CurrentValue;
            Health.Add(amount);

            float trueHeal = Health.CurrentValue - curVal;
            OnHealReceived(healer, trueHeal);
        }

        #region Direction mover
        /// <summary>
        /// Inputs with a squared length of 0.01 or less (a length of 0.1 or less) leave the facing
        /// unchanged. Otherwise the graphics rotate toward the direction and shift 0.2 units along
        /// their new up axis.
        /// </summary>
        public void SetView(float x, float y)
        {
            Vector2 dir = new Vector2(x, y);
            float mag = dir.sqrMagnitude;
            float legsOffset = 0.2f;

            if (mag > 0.01f)
            {
                Quaternion rotation = RotatableGraphics.rotation;
                QuaternionExt.Quaternion2DLookRotation(ref rotation, ref dir);
                RotatableGraphics.localPosition = QuaternionExt.Quaternion2DGetUp(ref rotation) * legsOffset;
                RotatableGraphics.rotation = rotation;
            }
        }
        #endregion

        #region Interfaces
        public event TypedEventHandler<Player, WeaponComponent> WeaponSwitched;
        public event TypedEventHandler<Player, WeaponComponent, BulletComponent> WeaponShooted;
        public event TypedEventHandler<Player, WeaponComponent, float> WeaponReloadStarted;
        public event TypedEventHandler<Player, WeaponComponent> WeaponReloadEnded;
        public event TypedEventHandler<Player, IPerk> PerkPicked;
        public event TypedEventHandler<Player, IBonus, bool> BonusPicked;
        public event TypedEventHandler<Player, IBonus> BonusRemoved;
        public event TypedEventHandler<Player, IDamageDealer> Died;

        /// <summary>
        /// Each On method raises its event only when the event has subscribers.
        /// </summary>
        virtual public void OnBonusPicked(IBonus args, bool contains)
        {
            if (BonusPicked != null)
            {
                BonusPicked(this, args, contains);
            }
        }

        protected virtual void OnBonusRemoved(IBonus args)
        {
            if (BonusRemoved != null)
            {
                BonusRemoved(this, args);
            }
        }

        protected virtual void OnPerkPicked(IPerk args)
        {
            if (PerkPicked != null)
            {
                PerkPicked(this, args);
            }
        }

        #region IDamageReceiver
        public event ValueModifierEventHandler DamageReceiving;
        public event TypedEventHandler<IDamageReceiver, IDamageDealer, float> DamageReceived;

        #endregion

        #region IHealReceiver
        public event ValueModifierEventHandler HealReceiving;
        public event TypedEventHandler<IHealReceiver, IHealer, float> HealReceived;
        #endregion

        #region IKillable
        public event TypedEventHandler<IKillable, IDamageDealer> Killed;
        #endregion

        protected virtual void OnHealReceiving(float originalvalue, ref float modifiedvalue)
        {
            if (HealReceiving != null)
            {
                HealReceiving(this, originalvalue, ref modifiedvalue);
            }
        }

        protected virtual void OnHealReceived(IHealer args0, float args1)
        {
            if (HealReceived != null)
            {
                HealReceived(this, args0, args1);
            }
        }

        protected virtual void OnDamageReceiving(float originalvalue, ref float modifiedvalue)
        {
            if (DamageReceiving != null)
            {
                DamageReceiving(this, originalvalue, ref modifiedvalue);
            }
        }

        protected virtual void OnDamageReceived(IDamageDealer args0, float args1)
        {
            if (DamageReceived != null)
            {
                DamageReceived(this, args0, args1);
            }
        }

        protected virtual void OnKilled(IDamageDealer args)
        {
            if (Killed != null)
            {
                Killed(this, args);
            }
        }
        #endregion

        protected virtual void OnWeaponShooted(WeaponComponent args0, BulletComponent args1)
        {
            if (WeaponShooted != null)
            {
                WeaponShooted(this, args0, args1);
            }
        }

        protected virtual void OnWeaponSwitched(WeaponComponent args)
        {
            if (WeaponSwitched != null)
            {
                WeaponSwitched(this, args);
            }
        }

        protected virtual void OnWeaponReloadStarted(WeaponComponent args, float reloadTime)
        {
            if (WeaponReloadStarted != null)
            {
                WeaponReloadStarted(this, args, reloadTime);
            }
        }

        protected virtual void OnWeaponReloadEnded(WeaponComponent args)
        {
            if (WeaponReloadEnded != null)
            {
                WeaponReloadEnded(this, args);
            }
        }

        protected virtual void OnDied(IDamageDealer killer)
        {
            if (Died != null)
            {
                Died(this, killer);
            }
        }


        /// <summary>
        /// Explicit IMonoInterface member that forwards to Unity's gameObject.
        /// </summary>
        GameObject IMonoInterface.gameObject
        {
            get
            {
                return gameObject;
            }
        }
    }
}
