using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The part of a mob that deals its attack damage.
    /// </summary>
    public class MobDamageModule : MonoBehaviour, IDamageDealer
    {
    }
}
