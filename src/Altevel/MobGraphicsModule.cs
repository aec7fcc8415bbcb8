using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// A mob's graphics; RotatableGraphics is the part turned to face the way the mob goes.
    /// </summary>
    public class MobGraphicsModule : MonoBehaviour
    {
        public Transform RotatableGraphics;
        public GameObject MainGraphics;
        public GameObject DeathGraphics;

        /// <summary>
        /// Shows the corpse in place of the living graphics, turned along the killing hit.
        /// </summary>
        public void DeathAnimation(Vector3 hitDirection)
        {
            RotatableGraphics.up = hitDirection;
            MainGraphics.SetActive(false);
            DeathGraphics.SetActive(true);
        }
    }
}
