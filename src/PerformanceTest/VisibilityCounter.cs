/*
 * Displays the visible and total mob counts as visible/total every frame; VisibilityManager
 * components update both values.
 */
using UnityEngine;

namespace PerformanceTest
{
    public class VisibilityCounter : MonoBehaviour
    {
        public int VisibleMobs;
        public int TotalMobs;

        public UnityEngine.UI.Text OutputText;

        public void Update()
        {
            OutputText.text = VisibleMobs.ToString() + "/" + TotalMobs.ToString();
        }

        public void SwitchState()
        {
            OutputText.enabled = !OutputText.enabled;
        }
    }
}
