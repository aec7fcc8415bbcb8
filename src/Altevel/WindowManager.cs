using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Opens windows and popups and closes them, the last opened first. Delays count in real
    /// time, so they run while the game is paused. The engine stand-in has no animation, so the
    /// animated forms show and hide at once like the others.
    /// </summary>
    public class WindowManager : Singleton<WindowManager>
    {
        /// <summary>Delay of ShowDelayed and HideDelayed, in seconds.</summary>
        public float Delay = 0.5f;

        private readonly List<GameObject> windows = new List<GameObject>();

        public void Show(GameObject obj, float delay = 0f)
        {
            if (delay > 0f)
            {
                StartCoroutine(this.ShowAfter(obj, delay));
                return;
            }

            this.windows.Remove(obj);
            this.windows.Add(obj);
            obj.SetActive(true);
        }

        public void ShowNotAnimated(GameObject obj)
        {
            Show(obj);
        }

        public void ShowDelayed(GameObject obj)
        {
            Show(obj, this.Delay);
        }

        /// <summary>Hides the window opened last.</summary>
        public void Hide(float delay)
        {
            if (delay > 0f)
            {
                StartCoroutine(this.HideAfter(delay));
                return;
            }

            this.windows.RemoveAll(w => w == null);
            if (this.windows.Count > 0)
            {
                Hide(this.windows[this.windows.Count - 1]);
            }
        }

        public void Hide(GameObject obj)
        {
            this.windows.Remove(obj);
            obj.SetActive(false);
        }

        public void HideDelayed()
        {
            Hide(this.Delay);
        }

        public void HideAnimated(float delay)
        {
            Hide(delay);
        }

        public void HideAnimated()
        {
            Hide(0f);
        }

        public void HideAnimated(GameObject obj)
        {
            Hide(obj);
        }

        public void Quit()
        {
            Application.Quit();
        }

        private IEnumerator ShowAfter(GameObject obj, float delay)
        {
            yield return UtilsCoroutine.WaitForRealTime(delay);
            Show(obj);
        }

        private IEnumerator HideAfter(float delay)
        {
            yield return UtilsCoroutine.WaitForRealTime(delay);
            Hide(0f);
        }
    }
}
