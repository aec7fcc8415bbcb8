/*
 * Singleton holding the premium flag in EncryptedPrefs under "IsPremium". Awake reads the flag,
 * defaulting to false, and ReceivePremium writes true.
 */
using UnityEngine;

namespace Altevel
{
    public class PremiumProvider : Singleton<PremiumProvider>
    {
        private bool isPremium;

        public bool IsPremium
        {
            get
            {
                // This reports the value read in Awake.
                return this.isPremium;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            const string PremiumKey = "IsPremium";

            this.isPremium = EncryptedPrefs.GetValue(PremiumKey, false);
        }

        public void ReceivePremium()
        {
            const string PremiumKey = "IsPremium";

            EncryptedPrefs.SetValue(PremiumKey, true);
        }
    }
}
