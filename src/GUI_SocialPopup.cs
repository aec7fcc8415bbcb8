/*
 * Shows or hides the shared social popup and passes on this button's screenshot type.
 */
using Altevel;
using UnityEngine;

public class GUI_SocialPopup : MonoBehaviour
{
    public ScreenshotType ScreenshotType;

    public void PopupSetActive(bool value)
    {
        Singleton<GUI_Socials>.Instance.PopupSetActive(value);
        Singleton<GUI_Socials>.Instance.SetScreenshotType(ScreenshotType);
    }
}
