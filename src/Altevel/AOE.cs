using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Base of an effect over an area: the circle of its CircleCollider2D, scaled with the object.
    /// </summary>
    [RequireComponent(typeof(CircleCollider2D))]
    public abstract class AOE : MonoBehaviour
    {
        protected Collider2D[] GetAffectedColliders()
        {
            var area = GetComponent<CircleCollider2D>();
            return Physics2D.OverlapCircleAll(transform.position, area.radius * transform.lossyScale.x);
        }
    }
}
