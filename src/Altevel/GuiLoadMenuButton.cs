/*
 * Button whose click hands off to AmSceneManager.LoadMainMenu.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiLoadMenuButton : AutocacheButton
    {
        protected override void OnButtonClick()
        {
            AmSceneManager.LoadMainMenu();
        }
    }
}
