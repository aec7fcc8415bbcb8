/*
 * Base for gameplay hints: Awake locates the scene's GuiHelpText, and OnEnable activates every
 * entry of Objects when Check passes, which by default means the current mission's Progress is 0.
 * Subclasses override Awake to subscribe to game events only when Check passes, override Show to
 * post a message, and call Hide to deactivate Objects again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Altevel
{
    public class ShowGameplayHelpBase : MonoBehaviour
    {
        public GameObject[] Objects;
        public GuiHelpText helpText;
        public float TextVisibleTime = 5f;
        public float TextFadeTime = 1f;

        protected virtual void Awake()
        {
            // FindObjectOfType skips inactive objects; the root scan below covers a GuiHelpText
            // that is inactive.
            helpText = FindObjectOfType<GuiHelpText>();

            if (helpText != null) return;

            // Searches only this object's own scene, inactive children included; the first root
            // with a match wins, and helpText stays null if none has one.
            GameObject[] rootObjs = gameObject.scene.GetRootGameObjects();
            foreach (var obj in rootObjs)
            {
                helpText = obj.GetComponentInChildren<GuiHelpText>(true);
                if (helpText != null)
                {
                    return;
                }
            }
        }

        void OnEnable()
        {
            if (Check())
            {
                Show();
            }
        }

        public virtual void Show()
        {
            foreach (var o in Objects)
            {
                o.SetActive(true);
            }
        }

        protected virtual bool Check()
        {
            var mission = Singleton<MissionManager>.Instance.CurrentMissionInfo;
            return mission.Progress == 0;
        }

        public virtual void Hide()
        {
            foreach (var o in Objects)
            {
                o.SetActive(false);
            }
        }
    }
}
