/*
 * Hides its game object on enable once the second-breath revive has already been used.
 */
using UnityEngine;

namespace Altevel
{
    public class BuybackAdsDisabler : MonoBehaviour
    {
        public void OnEnable()
        {
            bool isUsed = Singleton<SecondBreath>.Instance.IsUsed;
            if (isUsed)
                gameObject.SetActive(false);
        }
    }
}
