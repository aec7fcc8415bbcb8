/*
 * Button whose click hands off to AmSceneManager.LoadMap.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiLoadMapButton : AutocacheButton
    {
        protected override void OnButtonClick()
        {
            AmSceneManager.LoadMap();
        }
    }
}
