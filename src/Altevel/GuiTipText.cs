/*
 * Fills its Text with a random localized tip from TipsManager every time it is enabled.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class GuiTipText : AutocacheBehaviour<Text>
    {
        private void OnEnable()
        {
            cachedComponent.text = Singleton<TipsManager>.Instance.GetRandomTip();
        }
    }
}
