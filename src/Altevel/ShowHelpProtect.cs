/*
 * Protection hint: Show posts ProtectObjects and hides Objects once the text's visible plus fade
 * time has passed; the first damage to the ProtectedObject found at Awake hides Objects early,
 * unsubscribes, posts a warning text and shows WarningMarker for the same span.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowHelpProtect : ShowGameplayHelpBase
    {
        public GameObject WarningMarker;

        private ProtectedObject protectedObject;

        protected override void Awake()
        {
            base.Awake();

            if (!Check()) return;

            this.protectedObject = FindObjectOfType<ProtectedObject>();
            this.protectedObject.DamageReceived += ProtectedObject_DamageReceived;
        }

        void ProtectedObject_DamageReceived(IDamageReceiver sender, IDamageDealer dealer, float amount)
        {
            Hide();
            protectedObject.DamageReceived -= ProtectedObject_DamageReceived;

            var text = LeanLocalization.GetTranslationText(LocalizationKeys.MobsFuckOff);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);

            WarningMarker.SetActive(true);
      
            // With the defaults 5 and 1, the marker turns off 6 seconds after the first hit.
            Invoke("HideWarning", TextVisibleTime + TextFadeTime);
        }

        public override void Show()
        {
            base.Show();
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.ProtectObjects);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
            Invoke("Hide", TextVisibleTime + TextFadeTime);
        }

        void HideWarning()
        {
            WarningMarker.SetActive(false);
        }
    }
}
