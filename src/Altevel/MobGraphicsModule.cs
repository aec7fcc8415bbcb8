using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A mob's graphics; RotatableGraphics is the part turned to face the way the mob goes.
    /// </summary>
    public class MobGraphicsModule : MonoBehaviour
    {
        public Transform RotatableGraphics;
    }
}
