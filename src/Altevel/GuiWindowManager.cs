/*
 * Exposes window actions as instance methods, each forwarding to the WindowManager singleton; only
 * Show(GameObject) and Hide() add anything before forwarding, a zero delay.
 */
using UnityEngine;

namespace Altevel
{
    public class GuiWindowManager : MonoBehaviour
    {
        public void Show(GameObject obj)
        {
            Singleton<WindowManager>.Instance.Show(obj, 0f);
        }

        public void Show(GameObject obj, float delay)
        {
            Singleton<WindowManager>.Instance.Show(obj, delay);
        }

        public void ShowNotAnimated(GameObject obj)
        {
            Singleton<WindowManager>.Instance.ShowNotAnimated(obj);
        }

        public void ShowDelayed(GameObject obj)
        {
            Singleton<WindowManager>.Instance.ShowDelayed(obj);
        }

        public void Hide(float delay)
        {
            Singleton<WindowManager>.Instance.Hide(delay);
        }

        public void Quit()
        {
            Singleton<WindowManager>.Instance.Quit();
        }

        /// <summary>
        /// Routes through Hide(float) with zero rather than calling a parameterless WindowManager
        /// overload.
        /// </summary>
        public void Hide()
        {
            Hide(0f);
        }

        public void Hide(GameObject obj)
        {
            Singleton<WindowManager>.Instance.Hide(obj);
        }

        public void HideDelayed()
        {
            Singleton<WindowManager>.Instance.HideDelayed();
        }

        public void HideAnimated(float delay)
        {
            Singleton<WindowManager>.Instance.HideAnimated(delay);
        }

        /// <summary>
        /// Unlike Hide(), passes no delay and calls WindowManager's parameterless HideAnimated
        /// directly.
        /// </summary>
        public void HideAnimated()
        {
            Singleton<WindowManager>.Instance.HideAnimated();
        }

        public void HideAnimated(GameObject obj)
        {
            Singleton<WindowManager>.Instance.HideAnimated(obj);
        }
    }
}
