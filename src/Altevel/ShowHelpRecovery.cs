/*
 * Recovery hint over every RecoverableObject present at Awake: Show posts StayAndRecovery, the
 * first EndRecovery from any object posts GoAndRecovery, hides Objects and turns on ReturnMarkers,
 * and the first BeginRecovery after that turns the markers off. Both handlers unsubscribe from all
 * objects when they act, so each step happens once.
 */
using Lean;
using UnityEngine;

namespace Altevel
{
    public class ShowHelpRecovery : ShowGameplayHelpBase
    {
        private RecoverableObject[] recoverableObjs; 
        /// <summary>
        /// Set by the first EndRecovery; until then BeginRecovery events are ignored, so only a
        /// BeginRecovery that follows an EndRecovery clears the markers.
        /// </summary>
        private bool wasOutside;

        public GameObject[] ReturnMarkers;
 
		protected override void Awake()
		{
            base.Awake();

            if (!Check()) return;

            recoverableObjs = FindObjectsOfType<RecoverableObject>();
            foreach (var obj in recoverableObjs)
            {
                obj.BeginRecovery += Obj_BeginRecovery;
                obj.EndRecovery += Obj_EndRecovery;
            }
        }

        void Obj_EndRecovery(RecoverableObject obj)
        {
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.GoAndRecovery);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
            wasOutside = true;

            foreach (var o in recoverableObjs)
            {
                o.EndRecovery -= Obj_EndRecovery;
            }

            Hide();
            foreach (var g in ReturnMarkers)
            {
                g.SetActive(true);
            }
        }

        public override void Show()
        {
            base.Show();
            var text = LeanLocalization.GetTranslationText(LocalizationKeys.StayAndRecovery);
            helpText.SetText(text, TextVisibleTime, TextFadeTime);
        }

        void Obj_BeginRecovery(RecoverableObject obj)
        {
            if (!wasOutside) return;

            foreach (var o in recoverableObjs)
            {
                o.BeginRecovery -= Obj_BeginRecovery;
            }
            foreach (var g in ReturnMarkers)
            {
                g.SetActive(false);
            }
        }
    }
}
