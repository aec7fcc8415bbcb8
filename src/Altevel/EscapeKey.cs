using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// The back key: while active, Escape closes the window opened last. Screens that must not be
    /// left that way deactivate it while they show.
    /// </summary>
    public class EscapeKey : Singleton<EscapeKey>
    {
        private bool isActive = true;

        public void ActivateEscapeKey()
        {
            this.isActive = true;
        }

        public void DeactivateEscapeKey()
        {
            this.isActive = false;
        }

        private void Update()
        {
            if (this.isActive && Input.GetKeyUp(KeyCode.Escape) && SingletonUtils.IsExist<WindowManager>())
            {
                Singleton<WindowManager>.Instance.HideAnimated();
            }
        }
    }
}
