using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class GuiHelpButton : GuiHelpBase
    {
        public Button TargetButton;

        /// <summary>
        /// Without TargetButton the component disables itself and skips base setup, so no pulse
        /// runs.
        /// </summary>
        protected override void Initialize()
        {
            if (TargetButton == null)
            {
                Debug.LogError("TargetButton is NULL");
                enabled = false;
                return;
            }
            base.Initialize();
            // Initialize runs again at every OnEnable, so the listener is added once.
            TargetButton.onClick.RemoveListener(Hide);
            TargetButton.onClick.AddListener(Hide);
        }
    }
}
