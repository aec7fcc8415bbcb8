/*
 * Builds the "Arsenal" prefab: a root with an Arsenal component and one inactive child per weapon,
 * each made by Weapon<T>. Each child is named after its component type and given an Animator, a
 * bullet prefab, damage, ammo and the shared muzzle offset. BulletPrefab<T> makes the bullet
 * prefabs, and some of them get extra fields after they are built. Most weapons share one plain
 * bullet prefab. The root is activated only after every child is in place.
 */
using Altevel;
using UnityEngine;

namespace Host
{
    /// <summary>"Arsenal": one inactive child per weapon, each with its Animator, bullet prefab and inspector values.</summary>
    public static class ArsenalPrefab
    {
        /// <summary>Where the bullets leave a weapon: ahead of it, along its down axis (GetBullet turns them 180°).</summary>
        private static readonly Vector3 Muzzle = new Vector3(0.15f, -1f, 0);

        public static Object Build()
        {
            var root = Ui.Prefab("Arsenal");
            root.AddComponent<Arsenal>();
            var t = root.transform;
            // Nine weapons point at this one prefab, so a field set on it changes all of them.
            var bullet = BulletPrefab<BulletComponent>("Bullet");
            Weapon<Gun>(t, bullet, 10, 12);
            Weapon<AssaultRifle>(t, bullet, 12, 30);
            var missile = BulletPrefab<BazookaMissileComponent>("Missile");
            // The smoke particle system sits on the missile's own object.
            missile.SmokeParticleSystem = missile.gameObject.AddComponent<ParticleSystem>();
            missile.Radius = 1.5f;
            Weapon<Bazooka>(t, missile, 60, 3);
            Weapon<Machinegun>(t, bullet, 15, 50);
            Weapon<Shotgun>(t, bullet, 8, 6);
            Weapon<Revolver>(t, BulletPrefab<RevolverBullet>("RevolverBullet"), 30, 6);
            var uzi = Weapon<Uzi>(t, bullet, 8, 40);
            // Both hands are empty children of the Uzi object.
            uzi.leftGun = Ui.Object("LeftGun", uzi.transform).transform;
            uzi.rightGun = Ui.Object("RightGun", uzi.transform).transform;
            var browning = Weapon<Browning>(t, bullet, 35, 40);
            // The Browning's two muzzles mirror Muzzle across the vertical axis: left is (-0.15,
            // -1, 0) and right is (0.15, -1, 0).
            browning.leftShoot = new Vector3(-Muzzle.x, Muzzle.y, 0);
            browning.rightShoot = Muzzle;
            Weapon<SuperRifle>(t, bullet, 30, 30);
            Weapon<SuperMachinegun>(t, bullet, 35, 60);
            Weapon<SuperShotgun>(t, bullet, 11, 8);
            var shell = BulletPrefab<CannonBullet>("CannonBullet");
            shell.Radius = 2f;
            Weapon<Cannon>(t, shell, 80, 3);
            var bolt = BulletPrefab<ElectroBullet>("ElectroBullet");
            // The bolt's lineRenderer is a one-element array.
            bolt.lineRenderer = new[] { Ui.Object("Line", bolt.transform).AddComponent<LineRenderer>() };
            bolt.lightRenderer = Ui.Object("Light", bolt.transform).AddComponent<LineRenderer>();
            // Only obstacles stop the bolt's penetration, though its HitMask also has the mob
            // layers.
            bolt.PenetrationStopLayers = LayerMask.GetMask("Obstacles");
            // The bolt is a ray from the weapon: it stays where it is made.
            Weapon<Electro>(t, bolt, 50, 10).BulletSpeed = 0;
            root.SetActive(true);
            return root;
        }

        /// <summary>
        /// The child is named after the type, so Weapon&lt;Gun&gt; gives a child named "Gun".
        /// </summary>
        private static T Weapon<T>(Transform arsenal, BulletComponent bullet, float damage, int ammo) where T : WeaponComponent
        {
            var go = Ui.Object(typeof(T).Name, arsenal);
            // The object is deactivated before the components are added, so Unity does not call
            // their Awake or OnEnable until the fields below are set and the object is activated.
            go.SetActive(false);
            go.AddComponent<Animator>();
            var weapon = go.AddComponent<T>();
            weapon.OriginalBullet = bullet;
            weapon.Damage = damage;
            weapon.AmmoCount = ammo;
            weapon.BulletSpawnOffset = Muzzle;
            // Every weapon built here preallocates 8 bullets, whatever its ammo count.
            weapon.PrealocatedBulletsCount = 8;
            return weapon;
        }

        /// <summary>A bullet prefab on the Bullets layer, hitting mobs and obstacles.</summary>
        internal static T BulletPrefab<T>(string name) where T : BulletComponent
        {
            var go = Ui.Prefab(name);
            // This relies on a "Bullets" layer being defined in the project.
            go.layer = LayerMask.NameToLayer("Bullets");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>();
            var collider = go.AddComponent<CircleCollider2D>();
            // A trigger collider reports overlaps without a physical push; it has a radius of 0.1.
            collider.isTrigger = true;
            collider.radius = 0.1f;
            go.AddComponent<Animator>();
            var bullet = go.AddComponent<T>();
            // Callers may replace this mask; the napalm blast in BattlezoneLoot drops Obstacles
            // from it.
            bullet.HitMask = LayerMask.GetMask("Mobs", "FlyMobs", "Obstacles");
            return bullet;
        }
    }
}
