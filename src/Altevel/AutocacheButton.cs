/*
 * Connects the Button found by the base class to an abstract click handler during Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public abstract class AutocacheButton : AutocacheBehaviour<Button>
    {
        protected virtual void Awake()
        {
            this.cachedComponent.onClick.AddListener(this.OnButtonClick);
        }

        protected abstract void OnButtonClick();
    }
}
