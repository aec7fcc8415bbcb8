using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The root component of a mob, the hub for its modules.
    /// </summary>
    public class MobComponent : MonoBehaviour
    {
        /// <summary>
        /// Every mob's movement speed is multiplied by this.
        /// </summary>
        public static float GlobalSpeedModifier = 1f;

        public TypeOfMob TypeOfMob;
        public MobGraphicsModule GraphicsModule;
        public MobLifeModule LifeModule;
        public MobTargeterModule TargeterModule;
        public MobDamageModule DamageModule;
        public CircleCollider2D MobCollider;

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion Rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }
}
