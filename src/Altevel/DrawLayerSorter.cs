using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Names the sorting layer its object is drawn on; the player's corpse is put on its killer's.
    /// </summary>
    public class DrawLayerSorter : MonoBehaviour
    {
        public int SortingLayerID;
    }
}
