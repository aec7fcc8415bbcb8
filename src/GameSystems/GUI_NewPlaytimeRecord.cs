/*
 * Polls GameStatManager every frame until it reports a new play-time record, then shows GuiObject
 * once.
 */
using UnityEngine;
using Singleton;
using GameSystems.Statistics;

namespace GameSystems
{
    /// <summary>Показывает gui, когда рекорд обновлен. Надо на один объект повесить.</summary>
    public class GUI_NewPlaytimeRecord : MonoBehaviour
    {
        public GameObject GuiObject;
        private bool isReceived = false;

        protected virtual void Awake()
        {
            this.GuiObject.SetActive(false);
        }

        protected virtual void Update()
        {
            if (this.isReceived)
            {
                // после показа выйти.
                return;
            }
            if (!Singleton<GameStatManager>.Instance.IsNewPlaytimeRecord)
            {
                return;
            }
            // Once latched, the object is never hidden or checked again by this component.
            this.isReceived = true;
            this.GuiObject.SetActive(true);
        }
    }
}
