using Altevel;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// One mob prefab per TypeOfMob, named after it: a trigger collider on the Mobs layer, the modules, and the
    /// mover and rotator that the type moves with (paired as MobMovementModuleOld pairs its functions, but the
    /// Sponge takes the mover and rotator that only the new system has, the Crabs the Robot's rotator, and the Robot
    /// rushes); the boss spins with the demo rotator.
    /// </summary>
    public static class MobPrefabs
    {
        public static void Register()
        {
            Add(TypeOfMob.Moon_1Greengo, 30, 1.5f, 5, typeof(ConstantSpeedMover), typeof(Cos2Rotator));
            Add(TypeOfMob.Moon_2Mozg, 40, 1f, 8, typeof(DecelerationMover), typeof(SinRotator));
            Add(TypeOfMob.Moon_3Sponge, 50, 1.2f, 8, typeof(ExpMover), typeof(SuperDrunkRotator));
            Add(TypeOfMob.Moon_4Crabs, 40, 1.5f, 6, typeof(SquareWaveMover), typeof(ModRotator));
            Add(TypeOfMob.Moon_5Roller, 30, 1.5f, 6, typeof(SinMover), typeof(DrunkRotator));
            Add(TypeOfMob.Moon_6Robot, 60, 1.2f, 10, typeof(RushMovement));
            Add(TypeOfMob.Moon_7Veget, 40, 1f, 8, typeof(ConstantSpeedMover), typeof(TanRotator));
            Add(TypeOfMob.Moon_8Worm, 50, 0.8f, 10, typeof(AccelerationMover), typeof(StraightRotator));
            // The boss of the boss missions: a big, slow Worm that spins ever faster.
            EngineHost.RegisterResource("Boss", () => Build<BossMobComponent>("Boss", TypeOfMob.Moon_8Worm, 300, 0.8f, 20,
                new[] { typeof(ConstantSpeedMover), typeof(DemoRotator) }));
        }

        private static void Add(TypeOfMob type, float health, float speed, float damage, params System.Type[] movement)
        {
            EngineHost.RegisterResource(type.ToString(), () => Build<MobComponent>(type.ToString(), type, health, speed, damage, movement));
        }

        private static Object Build<TMob>(string name, TypeOfMob type, float health, float speed, float damage, System.Type[] movement)
            where TMob : MobComponent
        {
            var root = Ui.Prefab(name);
            root.layer = LayerMask.NameToLayer("Mobs");
            var collider = root.AddComponent<CircleCollider2D>();
            collider.isTrigger = true;
            collider.radius = 0.4f;
            var mob = root.AddComponent<TMob>();
            mob.TypeOfMob = type;
            mob.MobCollider = collider;

            var graphics = root.AddComponent<MobGraphicsModule>();
            graphics.RotatableGraphics = Ui.Object("Graphics", root.transform).transform;
            graphics.MainGraphics = Ui.Object("Main", graphics.RotatableGraphics);
            graphics.MainGraphics.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name + "/Main");
            graphics.MainGraphics.AddComponent<DrawLayerSorter>();
            graphics.DeathGraphics = Ui.Object("Death", graphics.RotatableGraphics);
            graphics.DeathGraphics.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name + "/Death");
            graphics.DeathGraphics.SetActive(false);
            mob.GraphicsModule = graphics;

            mob.LifeModule = root.AddComponent<MobLifeModule>();
            mob.LifeModule.Health = health;
            mob.TargeterModule = root.AddComponent<MobTargeterModule>();
            mob.DamageModule = root.AddComponent<MobDamageModule>();
            mob.DamageModule.Damage = damage;
            mob.DamageModule.AttackDelay = 1f;
            root.AddComponent<MobMovementModule>().Speed = speed;
            foreach (var part in movement)
            {
                var rotator = root.AddComponent(part) as PeriodRotator;
                if (rotator != null)
                {
                    rotator.Period = 1f;
                }
            }
            root.SetActive(true);
            return root;
        }
    }
}
