/*
 * Wires the Button on the same object so each click runs ShowHelpBase.Show.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowHelpButton : ShowHelpBase
    {
        protected virtual void Awake()
        {
            var button = GetComponent<Button>();
            button.onClick.AddListener(Show);
        }
    }
}
