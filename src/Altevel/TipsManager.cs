/*
 * Picks a random tip key from Tips and returns its translation through LeanLocalization, or an
 * empty string when there are no tips.
 */
using Lean;
using UnityEngine;

namespace Altevel
{
    public class TipsManager : Singleton<TipsManager>
    {
        public string[] Tips = new string[0];

        public string GetRandomTip()
        {
            if (Tips.Length == 0)
            {
                return string.Empty;
            }

            // The integer Range excludes the upper bound, so id stays within the array.
            var id = Random.Range(0, Tips.Length);
            var key = Tips[id];
            return LeanLocalization.GetTranslationText(key);
        }
    }
}
