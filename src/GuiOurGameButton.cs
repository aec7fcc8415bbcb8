/*
 * Single-game preview button. On click it opens the developer page when BundleId equals the
 * company name, and otherwise the store page for BundleId.
 */
using UnityEngine;
using UnityEngine.UI;
using Altevel;

public class GuiOurGameButton : UIGamePreview
{
    private void Start()
    {
        // Expects a Button on the same object when Start runs.
        Button button = GetComponent<Button>();
        button.onClick.AddListener(OpenReference);
    }

    private void OpenReference()
    {
        if (BundleId == Application.companyName)
        {
            AboutUs.OpenCompanyPage(Application.companyName);
        }
        else
        {
            AboutUs.OpenBundlePage(BundleId);
        }
    }
}
