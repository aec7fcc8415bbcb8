/*
 * Runs a two-stage show: Show calls the OnShow hook, deactivates ToDeactivateImmediately and
 * activates ToActivateImmediately, then after Delay seconds Apply does the same for ToDeactivate
 * and ToActivate. Entries for which IsPrefab is true are instantiated and the copy enabled.
 * OnHelpShown and OnHelpHiden switch the EscapeKey singleton off and back on around a help
 * display.
 */
using UnityEngine;

namespace Altevel
{
    public class ShowHelpBase : MonoBehaviour
    {
        public float Delay;
        public GameObject[] ToActivate;
        public GameObject[] ToDeactivate;
        public GameObject[] ToActivateImmediately;
        public GameObject[] ToDeactivateImmediately;

        public void Show()
        {
            OnShow();

            // Deactivation runs before activation in each stage, so an object listed in both ends
            // up active.
            foreach (GameObject o in ToDeactivateImmediately)
            {
                o.SetActive(false);
            }

            foreach (GameObject o in ToActivateImmediately)
            {
                Activate(o);
            }

            // Invoke looks Apply up by name; calling Show again before Delay elapses queues a
            // second Apply.
            Invoke("Apply", Delay);
        }

        protected virtual void OnShow()
        {
        }

        void Apply()
        {
            foreach (GameObject o in ToDeactivate)
            {
                o.SetActive(false);
            }

            foreach (GameObject o in ToActivate)
            {
                Activate(o);
            }
        }

        void Activate(GameObject o)
        {
            GameObject obj = o;
            if (o.IsPrefab())
            {
                obj = Instantiate(o);
            }
             obj.SetActive(true);
        }

        public void OnHelpShown()
        {
            Singleton<EscapeKey>.Instance.DeactivateEscapeKey();
        }

        public void OnHelpHiden()
        {
            Singleton<EscapeKey>.Instance.ActivateEscapeKey();
        }
    }
}
