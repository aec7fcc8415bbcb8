using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Base of a mob's way around an obstacle. MobMovementModule sets IsAvoiding and calls Avoid;
    /// the avoidance steers the mob and, when it is done, clears IsAvoiding and sets LastAvoid.
    /// </summary>
    public abstract class AvoidBase : MonoBehaviour
    {
        public abstract void Avoid(MobComponent mob, Collider2D obstacle);
    }
}
