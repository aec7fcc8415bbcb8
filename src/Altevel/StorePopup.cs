/*
 * Store window singleton: ShowStore opens and activates it, then after 0.1 s turns on the Toggle
 * of the GuiPageToggle whose Page matches the request, Stuff by default.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    [SingletonPrefab("[Resource]StorePopup")]
    public class StorePopup : Singleton<StorePopup>
    {
        private GuiPageToggle[] guiPageToggles;
        public GuiPageToggle[] GuiPageToggles
        {
            get
            {
                // Filled on first read from children active at that moment; assigning null makes
                // the next read search again.
                if (this.guiPageToggles == null)
                    this.guiPageToggles = this.GetComponentsInChildren<GuiPageToggle>();

                return this.guiPageToggles;
            }
            set
            {
                this.guiPageToggles = value;
            }
        }

        public void ShowStore(StorePage page = StorePage.Stuff)
        {
            Singleton<WindowManager>.Instance.Show(gameObject);
            // StartCoroutine below needs an active object, so the popup is activated explicitly
            // here.
            gameObject.SetActive(true);

            var targetPage = GuiPageToggles.FirstOrDefault(x => x.Page == page);
            StartCoroutine(UtilsCoroutine.Invoke(0.1f, () =>
            {
                var targetToggle = targetPage.GetComponent<Toggle>();
                targetToggle.isOn = true;
                // Invoked by hand because setting isOn to the value it already holds raises no
                // event, so page listeners still run.
                targetToggle.onValueChanged.Invoke(true);
            }));
        }
    }
}
