using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Tells a click from the end of a swipe over a scrolled list of buttons.
    /// </summary>
    public class Swipe : Singleton<Swipe>
    {
        /// <summary>
        /// Pixels the pointer may move between press and release and still count as a click.
        /// </summary>
        public float Threshold = 20f;

        private Vector3 pressPosition;

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.pressPosition = Input.mousePosition;
            }
        }

        /// <summary>
        /// True when the pointer is released far from where it was pressed.
        /// </summary>
        public bool IsSwipeSupposed()
        {
            return Input.GetMouseButtonUp(0) && (Input.mousePosition - this.pressPosition).magnitude > this.Threshold;
        }
    }
}
