using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The root component of a mob, the hub for its modules.
    /// </summary>
    public class MobComponent : MonoBehaviour
    {
        public MobGraphicsModule GraphicsModule;
    }
}
