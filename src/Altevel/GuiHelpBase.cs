/*
 * Pulses the alpha of the MaskableGraphic on this object and, after Hide, fades it to zero and
 * deactivates the object. Update waits until Initialize has cached the graphic, so an override
 * that skips the base call leaves the graphic alone. OnEnable restarts the shared startTime clock
 * and clears isHiding, so a reactivated object pulses again starting from StarA.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Altevel
{
    public class GuiHelpBase : MonoBehaviour
    {
        private MaskableGraphic graphicComp;

        [Range(0, 1)]
        public float StarA = 1f;
        [Range(0, 1)]
        public float Intensity = 1f;
        public float Period = 1f;
        public float HideDelay = 2f;
        public float HideTime = 2f;

        private float startTime;
        private bool isHiding;
        private bool isInitilized;

        void Awake()
        {
            Initialize();
        }

        void OnEnable()
        {
            Initialize();
            startTime = Time.time;
            isHiding = false;
        }

        protected virtual void Initialize()
        {
            if (isInitilized) return;
            graphicComp = GetComponent<MaskableGraphic>();
            isInitilized = true;
        }

        [ContextMenu("Hide")]
        public void Hide()
        {
            // Invoke finds hideGraphic by its name string, so renaming that method stops the fade
            // from starting.
            Invoke("hideGraphic", HideDelay);
        }

        private void hideGraphic()
        {
            isHiding = true;
            startTime = Time.time;
        }

        void Update()
        {
            if (!isInitilized) return;

            if (!isHiding)
            {
                // |cos| repeats every Period seconds; with Intensity 0.4 and StarA 0.8 the alpha
                // swings between 0.6*0.8=0.48 and 0.8.
                float t = Mathf.Abs(Mathf.Cos(Mathf.PI * (Time.time - startTime) / Period));
                float min = 1 - Intensity;
                t = t * Intensity + min;
                t *= StarA;
                graphicComp.color = graphicComp.color.SetA(t);
            }
            else
            {
                // Falls linearly from 1 to 0 over HideTime; with HideTime 2, one second in gives
                // alpha StarA*0.5.
                float t = (startTime + HideTime - Time.time) / HideTime;
                Debug.Log(t);
                if (t <= 0f)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    graphicComp.color = graphicComp.color.SetA(StarA * t);
                }
            }
        }
    }
}
