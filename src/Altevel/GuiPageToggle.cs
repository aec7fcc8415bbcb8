using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Marks the Toggle that switches the store window to its page.
    /// </summary>
    public class GuiPageToggle : MonoBehaviour
    {
        public StorePage Page;
    }
}
